using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared level state: the active vehicle and camera, passenger pick-up and drop-off, the wait
/// timer, the damage bar and the ordered finish points. Other scripts reach it through Instance,
/// which is set only in Start.
/// </summary>
public class singletonShare : MonoBehaviour {

    public static singletonShare Instance;
    public GameObject[] Vehicles;
    public GameObject[] vehiclesControls;
    public int[] vehicleIndexesArray;
  
    public GameObject currentVehicle;
    public GameObject[] finishPoints;
    public bool animationPlay;

    public GameObject carCam;
    public GameObject copterCam;
    public GameObject planeCam;
    public GameObject planeCamTarget;

    public bool inCarEnterPoint;
    public bool inCarExitPoint;
    public bool passengerOnBoard;
    public GameObject currentTaskPoint;
    public GameObject miniMapObj;
    public GameObject Passenger;
    
    
    public GameObject timerObject;
    public Image passengerTimer;
    public int timerOutCount;
    public bool timerComplete;
    public int finishPointCount;
	public GameObject damage;
	public Image vehicleDamage;
	public GameObject cartPassenger;
	public GameObject boatPassenger;
    public GameObject currentCam;
    public Transform copterPosition;
    public int delayTime;

    /// <summary>
    /// Start must run before any other script uses Instance, and GameManager.Instance must already
    /// exist here because levelSettings reads the current level.
    /// </summary>
    private singletonShare(){
    }

	// Use this for initialization
	void Start () {

        Instance = this;
        levelSettings(GameManager.Instance.CurrentLevel);

        getFinishPoint();
        setFinishPoint();
	}
    /// <summary>
    /// Chooses the vehicle, its controls and camera for a level, then enables and registers them.
    /// Levels 1, 3, 6, 7 and 8 use car vehicles with carCam, 2 the plane with planeCam, 4 and 5 the
    /// copter with copterCam, and 9 the boat with carCam. A level outside 1 to 9 keeps whatever
    /// index array the inspector set.
    /// </summary>
    public void levelSettings(int levelNo){
        switch(levelNo){

            case 1://car

			this.vehicleIndexesArray= new int[] {0};	
            carCam.SetActive(true);
            currentCam = carCam;
                break;

            case 2://plane
            this.vehicleIndexesArray= new int[] {2};
			// The damage bar is hidden only for the plane level.
			damage.SetActive(false);
            planeCam.SetActive(true);
            currentCam = planeCam;
                break;

            case 3://car
            this.vehicleIndexesArray= new int[] {3};
            carCam.SetActive(true);
            currentCam = carCam;
                break;

            case 4://copter
            this.vehicleIndexesArray= new int[] {1};
            copterCam.SetActive(true);
            currentCam = copterCam;
                break;

            case 5://copter
            this.vehicleIndexesArray= new int[] {1};
            copterCam.SetActive(true);
            currentCam = copterCam;
                break;

            case 6://car
            this.vehicleIndexesArray= new int[] {0};
            carCam.SetActive(true);
            currentCam = carCam;
                break;

            case 7://car
            this.vehicleIndexesArray= new int[] {0};
            carCam.SetActive(true);
            currentCam = carCam;
                break;


            case 8://car
            this.vehicleIndexesArray= new int[] {4};
            carCam.SetActive(true);
            currentCam = carCam;
                break;
				
			case 9://boat
            this.vehicleIndexesArray= new int[] {5};
            carCam.SetActive(true);
            currentCam = carCam;
                break;


        }
        // Every case holds one index, so the loop runs once and currentVehicle becomes that
        // vehicle; with more indexes the last one would be current.
        for(int i=0;i<vehicleIndexesArray.Length;i++){
         
        Vehicles[vehicleIndexesArray[i]].SetActive(true);
        // Level 5 reuses the copter from level 4 but starts it at copterPosition.
        if(GameManager.Instance.CurrentLevel == 5){
            Vehicles[vehicleIndexesArray[i]].transform.position=copterPosition.position;
        }
        currentVehicle =Vehicles[vehicleIndexesArray[i]];
        vehiclesControls[vehicleIndexesArray[i]].SetActive(true);
        miniMapObj.GetComponent<bl_MiniMap>().SetTarget(Vehicles[vehicleIndexesArray[i]]);
        Vehicles[vehicleIndexesArray[i]].GetComponent<Rigidbody>().isKinematic = false;
        
        // RCC_Camera targeting only applies while carCam is active; on level 2 it follows
        // planeCamTarget instead of the plane.
        if(carCam.activeSelf){
            
               if(GameManager.Instance.CurrentLevel==2){
                carCam.GetComponent<RCC_Camera>().SetPlayerCar(planeCamTarget);
               }else{ 
                carCam.GetComponent<RCC_Camera>().SetPlayerCar(Vehicles[vehicleIndexesArray[i]]);                   
               }
        
        
        }
        }
    }

    /// <summary>
    /// Called every physics step while the car stays in an enter point after the wait timer has
    /// finished. Each call freezes the car, swaps to the pickup camera and turns the passenger
    /// toward the car. After 120 calls, about two seconds at the default 50 steps a second, the
    /// passenger walks toward the car at 2.5 units a second. Boarding completes once the passenger
    /// is closer than about 2.24 units (squared distance under 5).
    /// </summary>
    public void passengerIn(GameObject passengerPos,GameObject cam){
        if(carCam.activeSelf){
                currentVehicle.GetComponent<RCC_CarControllerV3>().canControl = false;
            }
        // Taken before this step's move, so the distance check below uses the position at the
        // start of the call.
        Vector3 pos = (currentVehicle.transform.position - passengerPos.transform.position);
        passengerPos.transform.rotation = Quaternion.Slerp(passengerPos.transform.rotation,Quaternion.LookRotation(pos),30*Time.deltaTime);
        delayTime++;
        if(delayTime >=120){

        // The flag makes the walk trigger or clip start once rather than restarting each step.
        if(!animationPlay){
            animationPlay = true;
            // Passengers either use an Animator trigger or a legacy Animation clip, depending on
            // which is enabled.
            if(passengerPos.GetComponent<Animator>().isActiveAndEnabled){
            passengerPos.GetComponent<Animator>().SetTrigger("walk");
            }
            if(!passengerPos.GetComponent<Animator>().isActiveAndEnabled){
            passengerPos.GetComponent<Animation>().Play("walk");
            }
        }
        passengerPos.transform.position+=pos.normalized*2.5f*Time.deltaTime;
        }
        currentVehicle.GetComponent<Rigidbody>().isKinematic = true;
        cam.SetActive(true);
        currentCam.SetActive(false);
        // A passenger already within range boards on the first call, without the 120 step delay.
        if(pos.sqrMagnitude <5){
            if(GameManager.Instance.CurrentLevel==8){
                cartPassenger.SetActive(true);
            }

        cam.SetActive(false);
        currentCam.SetActive(true);
        passengerOnBoard = true;
        timerComplete = false;
        Passenger = passengerPos;
        animationPlay = false;
        // Hiding the passenger and the task point ends the OnTriggerStay calls that drive this
        // method.
        passengerPos.SetActive(false);
        currentTaskPoint.SetActive(false);
        currentTaskPoint.GetComponent<bl_MiniMapItem>().HideItem();
        if(carCam.activeSelf){
                currentVehicle.GetComponent<RCC_CarControllerV3>().canControl = true;
            }
        GameManager.Instance.TaskComplete();
        currentVehicle.GetComponent<Rigidbody>().isKinematic = false;
        // Moves to the next finish point in finishPoints and shows it.
        finishPointCount++;
        setFinishPoint();
        // Reset so the next pickup again waits 120 steps.
        delayTime = 0;
        }
    }

    /// <summary>
    /// Called every physics step while the car stays in an exit point after the wait timer has
    /// finished. The passenger is shown and walks toward walkPoint at 1.5 units a second under the
    /// drop camera, and the drop completes once it is closer than about 1.41 units (squared
    /// distance under 2).
    /// </summary>
    public void passengerOut(GameObject walkPoint,GameObject Passenger,GameObject cam){

        Passenger.SetActive(true);
        if(!animationPlay){
            animationPlay = true;
            if(Passenger.GetComponent<Animator>().isActiveAndEnabled){
            Passenger.GetComponent<Animator>().SetTrigger("walk");
            }else{
                Passenger.GetComponent<Animation>().Play("walk");
            }
        }
        currentVehicle.GetComponent<Rigidbody>().isKinematic = true;
        if(GameManager.Instance.CurrentLevel==8){
            cartPassenger.SetActive(false);
        }
		if(GameManager.Instance.CurrentLevel ==9){
			boatPassenger.SetActive(false);
		}
        cam.SetActive(true);
        currentCam.SetActive(false);
        // Points from the passenger to walkPoint.
        Vector3 pos = -(Passenger.transform.position-walkPoint.transform.position);
        Passenger.transform.rotation = Quaternion.Slerp(Passenger.transform.rotation,Quaternion.LookRotation(pos),30*Time.deltaTime);
        Passenger.transform.position+=pos.normalized*1.5f*Time.deltaTime;
        // Level 9 is excluded because the boat is not driven through RCC_CarControllerV3.
        if(carCam.activeSelf && GameManager.Instance.CurrentLevel!=9){
               currentVehicle.GetComponent<RCC_CarControllerV3>().canControl = false;
           }
       
        if(pos.sqrMagnitude <2){
        cam.SetActive(false);
        currentCam.SetActive(true);
        timerComplete = false;

         // Only the legacy Animation path switches to idle; an Animator passenger keeps its
         // current state.
         if(!Passenger.GetComponent<Animator>().isActiveAndEnabled){
               Passenger.GetComponent<Animation>().Play("idle");
            }
        passengerOnBoard = false;
        animationPlay = false;
        currentTaskPoint.SetActive(false); 
        currentTaskPoint.GetComponent<bl_MiniMapItem>().HideItem();  
        if(carCam.activeSelf && GameManager.Instance.CurrentLevel!=9){
                currentVehicle.GetComponent<RCC_CarControllerV3>().canControl = true;
            }  
        currentVehicle.GetComponent<Rigidbody>().isKinematic = false;     
        GameManager.Instance.TaskComplete();  
        finishPointCount++;
        setFinishPoint();
        }
    }

    /// <summary>
    /// Counts calls while the car waits in a task point and shows the remaining time as a draining
    /// bar. Each call fills 1 - count/300, so after 150 calls the bar is half full. At 300 calls
    /// the count resets, timerComplete lets the pickup or drop start, and the task point's mesh is
    /// hidden.
    /// </summary>
    public void timerOut(){
        timerOutCount++;
        timerObject.SetActive(true);
        passengerTimer.fillAmount = 1-((float)timerOutCount/300);
    if(timerOutCount>=300){

         timerOutCount=0; 
         timerComplete=true;
         timerObject.SetActive(false);
         currentTaskPoint.GetComponent<MeshRenderer>().enabled = false;
        }

    }

	/// <summary>
	/// Subtracts from the bar's fill; Image.fillAmount is clamped to 0..1, so a large hit stops at
	/// 0 and triggers the loss.
	/// </summary>
	public void applyDamage(float damage){

		vehicleDamage.fillAmount-= damage;
		if(vehicleDamage.fillAmount <=0){
			GameManager.Instance.GameLoose(0);
		}
	}

    /// <summary>
    /// Collects the active objects tagged "fin" and hides them all, so setFinishPoint can show them
    /// one at a time.
    /// </summary>
    public void getFinishPoint(){

        // FindGameObjectsWithTag returns only active objects, so this must run before any finish
        // point is hidden.
        finishPoints = GameObject.FindGameObjectsWithTag("fin");
        for(int i =0;i<finishPoints.Length;i++){
        finishPoints[i].SetActive(false);
        }
    }


    /// <summary>
    /// Shows the finish point at finishPointCount; once the count passes the last index nothing
    /// more is shown.
    /// </summary>
    public void setFinishPoint(){
        if(finishPointCount<finishPoints.Length){
        finishPoints[finishPointCount].SetActive(true);
        }
    }

}
