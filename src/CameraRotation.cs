/*
 * Turns the object it is attached to while the left mouse button is held. Each frame the mouse
 * axes are added to a yaw angle (rotationX) and a pitch angle (rotationY), both angles are wrapped
 * and clamped, and the local rotation is rebuilt as yaw about the up axis followed by pitch about
 * the left axis. Releasing the button zeroes SpeedX and SpeedY; otherwise they decay by half a
 * step per frame and are kept within plus or minus their maxima.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{

    /// <summary>
    /// Lower pitch bound used by Adjust360andClamp. Its default is 0, which matches the 0 to 90
    /// range that Update enforces.
    /// </summary>
    public float minimumY;

    public float sensitivityX = 5F;
    public float sensitivityY = 5F;

    public float minimumX = -360F;//(x轴)左右的上下限
    public float maximumX = 360F;

    public float maximumY = 90F;//(y轴)上下的上下限


    public float rotationX = 1F;
    public float rotationY = 1F;

    public float lookSpeed = 1.0f;

    public float SpeedX = 0.05f;

    public float SpeedY = 0.05f;

    public float StepX = 0.5F;

    public float StepY = 0.5F;

    public float MaxSpeedX = 10;
    public float MaxSpeedY = 10;

    public float translationZ;
    public float translationY;
    public float translationX;
    public float extranslationZ;
    public float extranslationY;
    public float extranslationX;
    public float savey;
    bool wasClicked;
    public Camera cameraReference;

    void Start()
    {
        savey = transform.localPosition.y;
        // Make the rigid body not change rotation   
        if (rigidbody)
            rigidbody.freezeRotation = true;
    }


    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            wasClicked = true;
        }
        else
        {
            wasClicked = false;

            SpeedX = 0;
            SpeedY = 0;
        }

        if (SpeedY > 0)
        {
            SpeedY -= StepY/2f;

        }
        if (SpeedX > 0)
        {
            SpeedX -= StepX/2f;

        }
        if (wasClicked)
        {

            // Mathf.Lerp clamps t to 0..1, so the gain rises from 1 to sensitivityX over the first
            // two seconds of play and then stays there. With Time.time 1, Mouse X 2 and
            // sensitivity 5, the step is Lerp(2, 10, 0.5) = 6.
            rotationX += Mathf.Lerp(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse X") * sensitivityX, Time.time / 2f);

            // Pitch follows the mouse only while rotationY is already within 0..90, and the two
            // clamps below keep it in that range.
            if (rotationY >= 0 && rotationY <= 90)
            {
                rotationY += Mathf.Lerp(Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse Y") * sensitivityY, Time.time / 2f);
                if (rotationY > 90) rotationY = 90;

                if (rotationY < 0) rotationY = 0;
            }






            Adjust360andClamp();
            // KeyLookAround must run before KeyLookUp. It assigns the yaw rotation outright, and
            // KeyLookUp then multiplies pitch onto it; the opposite order would throw the pitch
            // away.
            KeyLookAround();

            KeyLookUp();
        }


        #region 控制检视最大速度

        // Speeds are limited to plus or minus MaxSpeedX and MaxSpeedY every frame, whether or not
        // the button is held.
        if (SpeedX > MaxSpeedX)
        {
            SpeedX = MaxSpeedX;
        }
        if (SpeedY > MaxSpeedY)
        {
            SpeedY = MaxSpeedY;
        }

        if (SpeedX < -MaxSpeedX)
        {
            SpeedX = -MaxSpeedX;
        }
        if (SpeedY < -MaxSpeedY)
        {
            SpeedY = -MaxSpeedY;
        }
        #endregion




    }


    // 上下看
    void KeyLookUp()
    {

        Adjust360andClamp();
        // Post-multiplying applies pitch in the frame already turned by yaw, so looking up and
        // down follows the current heading.
        transform.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);
    }

    void Adjust360andClamp()
    {
        // Yaw is wrapped by a single turn when it passes -360 or 360, and the clamp then keeps it
        // within minimumX..maximumX. With the default bounds of plus or minus 360, an angle of 365
        // becomes 5.
        if (rotationX < -360F)
        {
            rotationX += 360F;
        }
        else
        {
            if (rotationX > 360F)
            {
                rotationX -= 360F;
            }
        }

        if (rotationY < 0F)
        {
            rotationY = rotationY;
        }
        else
        {
            if (rotationY > 90F)
            {
                rotationY = rotationY;
            }
        }
        rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);
        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
    }

    // 左右看
    void KeyLookAround()
    {

        Adjust360andClamp();
        // The whole local rotation is replaced with yaw alone, which discards last frame's pitch
        // so that pitch does not accumulate.
        transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
    }
}
