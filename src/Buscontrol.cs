/*
 * Drives a wheel-collider bus from keyboard axes, touch steering and UI buttons, and runs the
 * stop-parking sequence. Each physics step, FixedUpdate first checks shared static flags, with
 * park and BusStop set by BusTrig, and while they hold it drains a parking bar. When the bar
 * empties, the bus brakes, switches to its own child camera, opens the door, sends passengers
 * walking and schedules CloseDoor, which restores controls and cameras. The same step then sets
 * steer, motor and brake torque on the axles and copies wheel poses to their visuals. The first
 * completed stop boards the passengers; a later one drops them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Per-axle setup edited in the Inspector; FixedUpdate reads the two flags to decide which wheel
/// pairs get steering and which get motor torque.
/// </summary>
[System.Serializable]
public class AxleInfo
{
    public WheelCollider leftWheel;
    public WheelCollider rightWheel;
    public bool motor; // is this wheel attached to motor?
    public bool steering; // does this wheel apply steer angle?
}


public class Buscontrol : MonoBehaviour
{
    public GameObject UiControls;

    public GameObject steeringTex;
    public GameObject[] Passengers;
    /// <summary>
    /// Set only when passengersLength runs, half a second after Start; until then the passenger
    /// loop in FixedUpdate runs zero times.
    /// </summary>
    private int noOfPasngrs;

    #region ParkingStuff

    /// <summary>
    /// Static, so BusTrig can write it without a reference; the countdown runs only with park and
    /// ColFront true and all four outTrig flags false.
    /// </summary>
    public static bool park;
    public static bool outTrigB, outTrigF, outTrigL, outTrigR, ColFront;

    #endregion ParkingStuff


    #region Variables

    public List<AxleInfo> axleInfos; // the information about each individual axle

    public float maxMotorTorque; // maximum torque the motor can apply to wheel
    public float maxSteeringAngle; // maximum steer angle the wheel can have
    public Vector3 COM;

    private Animator BusAnim;
    public GameObject LevelManager;
    //Park Start
    public GameObject parkSlider;
    public GameObject MainCam, InnerViewCam;
    /// <summary>
    /// Active view: 0 is MainCam, 1 is InnerViewCam; CamViews toggles it, and the park and
    /// CloseDoor code use it to pick which camera to switch off and back on.
    /// </summary>
    int cam;

    public static GameObject BusStop;

    bool parkBool;

    public AnimationClip animClip;
    /// <summary>
    /// Counts completed parks: at 1 the passengers board, above 1 they get off and CloseDoor
    /// completes the level.
    /// </summary>
    [HideInInspector]
    public int parkTbus;
    #endregion Variables
    public GameObject BrakeLights, ReverseLights, ForwardLights;

    /// <summary>
    /// Button throttle, set to 1, -1 or 0 by RaceBtnDown and RaceBtnUp; FixedUpdate uses it only
    /// when the keyboard vertical axis is zero.
    /// </summary>
    [HideInInspector]
    public float speed;
    bool brake;
    public GameObject brakeBtnPress;

    public GameObject gearBtn;
    public Sprite R, D;
    bool forwardGear = true;

    public GameObject ShowBoard;


    /// <summary>
    /// Parking countdown fill, running from 1 down to 0; it returns to 1 whenever the conditions
    /// break or a park completes.
    /// </summary>
    float parkValue = 1;

    /// <summary>
    /// Takes as many children as there are objects tagged Passenger from the current level's group
    /// under LevelManager: LoadLevel defaults to 1, so level 3 reads child index 2.
    /// </summary>
    void passengersLength(){
        noOfPasngrs = GameObject.FindGameObjectsWithTag("Passenger").Length;
        print("there are "+noOfPasngrs+" passengers to pickUP and drop");
        for (int i = 0; i < noOfPasngrs; i++)
        {
            Passengers[i] = LevelManager.transform.GetChild(PlayerPrefs.GetInt("LoadLevel",1) - 1).GetChild(i).gameObject;
        }
    }

    // Use this for initialization
    void Start()
    {
        cam = 0;

        parkTbus = 0;
        Invoke("passengersLength", 0.5f);
        BusAnim = this.gameObject.GetComponent<Animator>();
        parkBool = false;

        GetComponent<Rigidbody>().centerOfMass = COM;

        // Static fields keep their values across scene loads, so each flag is cleared here when
        // the bus starts.
        outTrigB = false;
        outTrigF = false;
        outTrigL = false;
        outTrigR = false;
        ColFront = false;

        park = false;

    }

    /// <summary>
    /// Copies the collider's simulated world pose onto its first child so the visible wheel follows
    /// suspension and steering; a collider without children is left as is.
    /// </summary>
    public void ApplyLocalPositionToVisuals(WheelCollider collider)
    {
        if (collider.transform.childCount == 0)
        {
            return;
        }

        Transform visualWheel = collider.transform.GetChild(0);

        Vector3 position;
        Quaternion rotation;
        collider.GetWorldPose(out position, out rotation);

        visualWheel.transform.position = position;
        visualWheel.transform.rotation = rotation;
    }

    // Keys are read once per frame here; FixedUpdate may run several times or not at all in a frame.
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.O))
        {
            GetComponent<Animation>().Play("open", PlayMode.StopAll);

        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            GetComponent<Animation>().Play("close", PlayMode.StopAll);

        }
    }

    public void FixedUpdate()
    {

        if (!outTrigR && !outTrigF && !outTrigL && !outTrigB && park && ColFront)
        {
            parkSlider.SetActive(true);
			
            print("Parking Started...");
            // In FixedUpdate, Time.deltaTime is the fixed step, so the fill drops 0.3 per second:
            // starting from 1, a park completes after about 3.3 seconds of the conditions holding
            // unbroken.
            parkValue -= 0.3f * Time.deltaTime;
            parkSlider.transform.GetChild(0).GetComponent<Image>().fillAmount = parkValue;
            
			if (parkValue <= 0)
            {
                LevelsManager.DropTarget = true;
                
                UiControls.SetActive(false);
                steeringTex.GetComponent<Image>().enabled = false;

                // The bus brakes and hands the view to its own child camera until CloseDoor runs
                // four seconds later.
                parkTbus++;
                brake = true;
                print("Park Successfully, Thank you...");

                gameObject.GetComponentInChildren<Camera>().enabled = true;
                if (cam == 0)
                {
                    MainCam.GetComponent<Camera>().enabled = false;
                }
                else
                {
                    InnerViewCam.GetComponent<Camera>().enabled = false;
                    ShowBoard.SetActive(false);
                }
                parkBool = true;



                // The stop object is destroyed after one second, while the static reference is
                // cleared at the end of this block so the next stop's trigger can set it again.
                Destroy(BusStop, 1f);

                GetComponent<Animation>().Play("open", PlayMode.StopAll);
                parkValue = 1;

                // Clearing park and ColFront stops the countdown from restarting while the bus
                // still sits in the same stop.
                park = false;
                ColFront = false;

                for (int i = 0; i < noOfPasngrs; i++)
                {
                    Passengers[i].GetComponent<PickUpPasngr>().walk = true;
                    // On the first park, passengers walk to the bus and are parented to it so they
                    // ride along; on later parks they walk to the stop instead.
                    if (parkTbus == 1)
                    {
                        Passengers[i].GetComponent<PickUpPasngr>().WalkTBus = true;
                        Passengers[i].GetComponent<PickUpPasngr>().WalkTStop = false;

                        Passengers[i].transform.parent = this.transform;
                    }
                    else
                    {
                        Passengers[i].GetComponent<PickUpPasngr>().WalkTStop = true;
                        Passengers[i].GetComponent<PickUpPasngr>().WalkTBus = false;
                    }
                }

                Invoke("CloseDoor", 4);

                BusStop = null;

            }
        }
        else
        {
            // Any broken condition hides the bar and restarts the countdown from full.
            parkSlider.SetActive(false);
            print("NOt parked yet!!!!");
            parkValue = 1;

        }

        float motor;
        // The keyboard axis wins; otherwise button speed drives torque. With a 0.02 s fixed step,
        // deltaTime * 50 is 1, so speed 1 gives full maxMotorTorque forward and -1 gives it in
        // reverse.
        if (Input.GetAxis("Vertical") != 0)
        {
            motor = maxMotorTorque * Input.GetAxis("Vertical");

        }
        else
        {

            motor = maxMotorTorque * speed * Time.deltaTime * 50;
        }

        if (speed != 0)
        {
            // Lerp from 1 towards 1.5 with t = deltaTime * 30; at a 0.02 s step t is 0.6, which
            // gives a steady pitch of 1.3 while a button throttle is held.
            GetComponent<AudioSource>().pitch = Mathf.Lerp(1, 1.5f, Time.deltaTime * 30);

        }

        else
        {
            GetComponent<AudioSource>().pitch = 1;
        }

        float steering;
        if (Input.GetAxis("Horizontal") != 0)
        {
           steering = maxSteeringAngle * Input.GetAxis("Horizontal");
        }
        else
        {
            // Without keyboard input, the touch steering wheel's axis is scaled to a third of
            // maxSteeringAngle.
            steering = maxSteeringAngle * TouchControlsKit.InputManager.GetAxis("SteeringWheel0", "Horizontal") / 3;

        }


        foreach (AxleInfo axleInfo in axleInfos)
        {
            if (axleInfo.steering)
            {
                axleInfo.leftWheel.steerAngle = steering;
                axleInfo.rightWheel.steerAngle = steering;
            }
            if (axleInfo.motor)
            {
                axleInfo.leftWheel.motorTorque = motor;
                axleInfo.rightWheel.motorTorque = motor;
            }
            // Brake state is applied on every step: while brake is set, the fixed torque holds
            // both wheels and the brake lights show; otherwise the torque is zeroed.
            if (brake)
            {

                BrakeLights.SetActive(true);
                axleInfo.leftWheel.brakeTorque = 6000000;

                axleInfo.rightWheel.brakeTorque = 6000000;
            }
            else
            {
                BrakeLights.SetActive(false);
                axleInfo.leftWheel.brakeTorque = 0;

                axleInfo.rightWheel.brakeTorque = 0;
            }

            ApplyLocalPositionToVisuals(axleInfo.leftWheel);
            ApplyLocalPositionToVisuals(axleInfo.rightWheel);
        }
    }

    /// <summary>
    /// The gear is read only when the throttle button is pressed, so using GearBtn while it is held
    /// leaves speed unchanged until the next press.
    /// </summary>
    public void RaceBtnDown()
    {

        if (forwardGear)
        {
            speed = 1;
            ReverseLights.SetActive(false);
            ForwardLights.SetActive(true);
        }
        else
        {
            ReverseLights.SetActive(true);
            ForwardLights.SetActive(false);
            speed = -1;
        }

    }
    public void RaceBtnUp()
    {
        speed = 0;
    }

    /// <summary>
    /// On level 1, pressing brake also hides brakeBtnPress and sets the time scale back to 1.
    /// </summary>
    public void BrakeBtnDown()
    {
        if(PlayerPrefs.GetInt("LoadLevel",1)==1)
        {
            brakeBtnPress.SetActive(false);
            Time.timeScale = 1;
        }
        brake = true;
       
    }
    public void BrakeBtnUp()
    {
        brake = false;
    }

    public void OpenDoor()
    {
        GetComponent<Animation>().Play("open");
    }
    /// <summary>
    /// Scheduled four seconds after a completed park; it undoes that step's camera and control
    /// changes and releases the brake.
    /// </summary>
    public void CloseDoor()
    {
        UiControls.SetActive(true);
        steeringTex.GetComponent<Image>().enabled = true;

        if (cam==0)
        {
            MainCam.GetComponent<Camera>().enabled =true ;

        }
        else
        {
            InnerViewCam.GetComponent<Camera>().enabled = true;
            ShowBoard.SetActive(true);
        }


        this.gameObject.GetComponentInChildren<Camera>().enabled = false;

        GetComponent<Animation>().Play("close");
        brake = false;

        // The second completed stop drops the passengers off, which completes the level.
        if (parkTbus > 1)
        {
            LevelManager.GetComponent<LevelsManager>().GManTimer.LevelComplete();
        }
    }

    public void GearBtn()
    {
        float yDown = 20;

        Vector2 position = gearBtn.GetComponent<RectTransform>().anchoredPosition;
        // The button's y position holds the gear state: -20 shows R and moves up, otherwise it
        // shows D and moves down; forwardGear flips in step.
        if (position.y == -yDown)
        {
            gearBtn.GetComponent<Image>().sprite = D;
            position.y = yDown;
        }
        else
        {
            gearBtn.GetComponent<Image>().sprite = R;

            position.y = -yDown;
        }
        gearBtn.GetComponent<RectTransform>().anchoredPosition = position;
        forwardGear = !forwardGear;
    }

    /// <summary>
    /// cam only ever holds 0 or 1, so each call swaps between the two views and shows ShowBoard
    /// only with the inner camera.
    /// </summary>
    public void CamViews()
    {

        if (cam == 0)
        {
            cam = 1;
            InnerViewCam.GetComponent<Camera>().enabled = true;
            ShowBoard.SetActive(true);
            MainCam.GetComponent<Camera>().enabled = false;


        }
        else if (cam == 1)
        {
            cam = 0;
            ShowBoard.SetActive(false);
            MainCam.GetComponent<Camera>().enabled = true;
            InnerViewCam.GetComponent<Camera>().enabled = false;
        }
    }

}
