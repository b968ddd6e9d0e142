/// <summary>
/// Called when a frame animation has played to its end.
/// </summary>
public delegate void Call_Back_FrameAniamtion_End();
