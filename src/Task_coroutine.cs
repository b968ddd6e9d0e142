/*
 * Wraps one coroutine task from TaskCoroutineManager and forwards start, stop, pause and state
 * queries to it. The manager's finished event is relayed through ev_Finished_coroutine. The
 * constructor subscribes StopCourtine to that event first, so a finish flagged manual calls
 * StopCurrentCourtine before any later listener runs. With autoStart left true, the task begins
 * inside the constructor, before callers can subscribe.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 实体协成执行功能类
/// </summary>
public class Task_coroutine
{
	private TaskCoroutineManager.TaskCoroutineState task_state;
	
	public Task_coroutine (IEnumerator c, bool autoStart = true)
	{
		//产生协程任务
		task_state = TaskCoroutineManager.CreateTask (c);
		//附加协程结束监听
		task_state.EV_Finished_state += new TaskCoroutineManager.TaskCoroutineState.FinishedHandler_state (EvEntityFun_TaskFinished);

		//结束某个携程
		ev_Finished_coroutine += new FinishedHandler_Task_coroutine (StopCourtine);

		//开启协程
		if (autoStart)
			Start ();
	}
	//停止当前携程
	private void StopCourtine(bool manual){
		if (manual) {
			task_state.StopCurrentCourtine();
		}
	}
	
	//结束事件
	public delegate void FinishedHandler_Task_coroutine(bool manual);
	public event FinishedHandler_Task_coroutine ev_Finished_coroutine;
	
	/// <summary>
	/// 协程是否运行
	/// </summary>
	public bool Running {
		get {
			return task_state.Running;
		}
	}
	
	/// <summary>
	/// 协程是否暂停
	/// </summary>
	public bool Paused {
		get {
			return task_state.Paused;
		}
	}
	
	public void Start ()
	{
		task_state.Start ();
	}
	
	public void Stop ()
	{
		task_state.Stop ();
	}

	/// <summary>
	/// 暂停当前携程
	/// </summary>
	public void Pause ()
	{
		task_state.Pause ();
	}

	/// <summary>
	/// 开展暂停携程
	/// </summary>
	public void Unpause ()
	{
		task_state.Unpause ();
	}
	
	private void EvEntityFun_TaskFinished (bool manual)
	{
		// Copying the event to a local before the null check keeps an unsubscribe in between from
		// leaving nothing to invoke.
		FinishedHandler_Task_coroutine handler = ev_Finished_coroutine;
		if (handler != null)
			handler (manual);
	}
}
