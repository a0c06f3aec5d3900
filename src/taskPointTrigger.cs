/*
 * Marks a place where the player's vehicle (tagged "playCar") picks up a passenger, drops one off
 * or stops. Entering sets this point as the shared current task point; a stop point completes its
 * task at once and hides itself. While the vehicle stays in an enter or exit point, each physics
 * step advances the shared wait timer until it completes, then drives passengerIn or passengerOut.
 * Leaving resets the timer and gives car control back.
 */
using UnityEngine;

public class taskPointTrigger : MonoBehaviour {

    public enum pointType
    {
        enter,
        exit,
        stop,
    }
    public pointType taskPoint = pointType.enter;
    public GameObject passenger;
    public GameObject walkPoint;
    public GameObject pickCam;
    public GameObject dropCam;

	// Use this for initialization
	void Start () {
	
	}
	
 


    void OnTriggerEnter(Collider col){

    	if(col.CompareTag("playCar")){
        // Recorded before anything else, because passengerIn, passengerOut and timerOut act on
        // currentTaskPoint.
        singletonShare.Instance.currentTaskPoint = this.gameObject;
    	if(taskPoint == pointType.stop){
            singletonShare.Instance.currentVehicle.GetComponent<Rigidbody>().isKinematic = true;
        	GameManager.Instance.TaskComplete();
            gameObject.GetComponent<bl_MiniMapItem>().HideItem();
        	gameObject.SetActive(false);
    	}
      
    	}

    }

    /// <summary>
    /// Runs every physics step the vehicle is inside, which is why the timer and walk steps are
    /// counted per call.
    /// </summary>
    void OnTriggerStay(Collider col){
    	if(col.CompareTag("playCar")){

    	// An enter point is ignored while a passenger is aboard; an exit point has no such check.
    	if(taskPoint == pointType.enter && !singletonShare.Instance.passengerOnBoard){
            
              if(singletonShare.Instance.timerComplete){  
                singletonShare.Instance.passengerIn(passenger,pickCam);
              }else{
                singletonShare.Instance.timerOut();
              }  
    	}else if(taskPoint == pointType.exit){
            if(singletonShare.Instance.timerComplete){    
        	singletonShare.Instance.passengerOut(walkPoint,passenger,dropCam);
            }else{
                singletonShare.Instance.timerOut();
            }
    	}
    }
  }

  /// <summary>
  /// Leaving before the count reaches 300 restarts the wait from zero on return; a completed timer
  /// stays complete.
  /// </summary>
  void OnTriggerExit(Collider col){

    if(col.CompareTag("playCar")){
    	singletonShare.Instance.timerOutCount = 0;
    	singletonShare.Instance.timerObject.SetActive(false);
            if(singletonShare.Instance.carCam.activeSelf && GameManager.Instance.CurrentLevel != 9){
                singletonShare.Instance.currentVehicle.GetComponent<RCC_CarControllerV3>().canControl = true;
            }
    }

  }


}
