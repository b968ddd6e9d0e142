/*
 * Moves the star baby onto meteors. StarBabyControl calls StartZaiXing on each tick, which picks a
 * random meteor and tweens onto its head collider in starBabyRunTime. On arrival the meteor is
 * exploded and the controller's createdCardNum goes up by one; after a 1 s pause the baby may
 * drift to a preset point. While tracing, Update picks a new target whenever the current one is
 * gone or off screen.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using QTFramework;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;
using CinderellaTools;
public class StarBodyZaiXing : MonoBehaviour {
    const float starBabyRunTime = 0.2f;
    GameObject curMeteroObject;
    public StarBabyControl scri_StarBabyControl;
    bool inTracing = false;
    void Update()
    {
        if (inTracing)
        {
            if (curMeteroObject == null || !IsInScreen(curMeteroObject.transform))
            {
                StartZaiXing();
            }
        }
    }
    public void StartZaiXing()
    {
        curMeteroObject = GeneratorMeteorManager.Instance.GetOneRandomMeteor();
        // Set even when no meteor was found, so Update retries every frame until one exists.
        inTracing = true;
        if (curMeteroObject != null)
        {
            // If the meteor has no LaunchMeteor component, the target stays at the world origin.
            Vector3 finalPos = Vector3.zero;
            LaunchMeteor scriMeteroLaunch = curMeteroObject.GetComponent<LaunchMeteor>();
            if (scriMeteroLaunch != null)
            {
                finalPos = scriMeteroLaunch.headCollider.position;
            }
            //星仔追踪效果
            this.transform.DOKill();
            // DOKill first cancels any chase or drift tween still running, so the two moves do not
            // fight.
            this.transform.DOMove(finalPos, starBabyRunTime).OnComplete(CollidCurMetero);
            this.transform.DOLookAt(finalPos, 1.0f);
        }
    }

    bool IsInScreen(Transform obj)
    {
        Vector3 viewPos = Camera.main.WorldToViewportPoint(obj.position);
        // Viewport x and y run from 0 to 1 across the screen. A y of 1.2 is above the top edge and
        // counts as off screen.
        if (viewPos.x < 0 || viewPos.x >= 1 || viewPos.y <= 0 || viewPos.y >= 1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    void CollidCurMetero()
    {
        // Tracing stops so Update picks no new target during the pause. The next chase starts on
        // the controller's next tick.
        inTracing = false;
        if (curMeteroObject != null)
        {
            LaunchMeteor scLanMeteor = curMeteroObject.GetComponent<LaunchMeteor>();
            if (scLanMeteor != null)
            {
                scLanMeteor.ExplodeByStarBaby(this.transform);

                Vector3 screenPos = Camera.main.WorldToScreenPoint(this.transform.position);
                Vector3 bornPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
                LaunchMeteor.meteorCardData _mcd;
                if (scLanMeteor.meteorStyle != MeteorStyle.slow)
                {
                    _mcd.amount = 1;
                }
                else
                {
                    _mcd.amount = 5;
                }
                _mcd.bornPos = bornPos;
                // Not sent here: ExplodeByStarBaby set hasExploded, so LaunchMeteor.DestroySelf sends these cards.
                // Counted on the controller so caught cards are not credited again by the
                // time-based count.
                scri_StarBabyControl.createdCardNum++;
            }
        }
        new Task_coroutine(MoveToAnRandomPosition());
    }
   public IEnumerator MoveToAnRandomPosition()
    {
        yield return new WaitForSeconds(1f);
        Vector3 targetPos = Vector3.zero;
        // The int overload returns 1 to 7, and only 1 to 3 map to a point. The baby therefore
        // moves on 3 of 7 draws and stays put otherwise.
        int posIndex = UnityEngine.Random.Range(1, 8);
        switch (posIndex)
        {
            case 1:
                targetPos = scri_StarBabyControl.starBabyPos1.transform.position;
                break;
            case 2:
                targetPos = scri_StarBabyControl.starBabyPos2.transform.position;
                break;
            case 3:
                targetPos = scri_StarBabyControl.starBabyPos3.transform.position;
                break;
        }
        if (posIndex < 4 && posIndex > 0)
        {
            this.transform.DOKill();
            this.transform.DOMove(targetPos, 2f);
            this.transform.DOLookAt(targetPos, 1.0f);
        }
    }
}
