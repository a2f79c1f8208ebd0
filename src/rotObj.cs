/*
 * Spins this object about its vertical axis while it is dragged and lets it coast to a halt
 * afterwards, turning a sun transform around it by a scaled amount. OnDrag subscribes DoUpdate to
 * the Updater's per-frame event. DoUpdate reads touch or mouse movement, and the first frame
 * without a new drag starts a one-second coast. The decay and a timer then both unsubscribe it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using QuadaTix.Framework;



public class rotObj : MonoBehaviour, IDragHandler
{

    public float rotationSpeed = 50f;
    public Transform SunTransform;
    public float SunMultiplicator; //since the transfrom moves also the sun, this compensate it

    float timeCur;
    float slowDownTime = 1f;
    float speedSlowDown = 0.3f;

    bool isMouseDown = false;
    float directionBase;

    bool isDrag;

    public void DoUpdate()
    {
        float scaledRotationSpeed = 0;

        if (isMouseDown)
        {

            if (Input.touchCount > 0) //Smartphone input
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    scaledRotationSpeed = Input.GetTouch(0).deltaPosition.x;
                    directionBase = scaledRotationSpeed;
                }
            }
            else //Editor input
            {
                scaledRotationSpeed = Input.GetAxis("Mouse X");
                directionBase = scaledRotationSpeed;
            }
        }

        else //after mouse is let go, it will slowly down until it stops
        {
            timeCur -= Time.deltaTime;
            // Speed falls linearly with the remaining time: directionBase 10, timeCur 0.5,
            // slowDownTime 1 and a 1/30 s frame give 10 * 0.5 * 0.3 = 1.5.
            scaledRotationSpeed = directionBase * timeCur / slowDownTime * speedSlowDown * Time.deltaTime * 30;

            if (timeCur <= 0)
                MonoSingleton<Updater>.Instance.OnUpdate -= DoUpdate;
        }

        var rot = scaledRotationSpeed * rotationSpeed * Mathf.Deg2Rad * (-1);


        transform.RotateAround(transform.position, Vector3.up, rot);

        SunTransform.RotateAround(transform.position, Vector3.up, rot * SunMultiplicator);


        // isDrag is cleared at the end of every DoUpdate and set again only by OnDrag, so a frame
        // without a drag event ends the drag.
        if (!isDrag && isMouseDown)
        {
            timeCur = slowDownTime;
            isMouseDown = false;

            timerID = Singleton<Timer>.Instance.Add(slowDownTime, delegate
            {
                MonoSingleton<Updater>.Instance.OnUpdate -= DoUpdate;
            });
        }
         

        isDrag = false;
    }

    int timerID = -1;
    public void OnDrag(PointerEventData eventData)
    {
        if (timerID != -1)
        {
            Singleton<Timer>.Instance.Stop(timerID);
            timerID = -1;
        }
        // Removing before adding keeps DoUpdate subscribed once, however many drag events arrive.
        MonoSingleton<Updater>.Instance.OnUpdate -= DoUpdate;
        MonoSingleton<Updater>.Instance.OnUpdate += DoUpdate;
        isMouseDown = true;
        isDrag = true;
    }


}
