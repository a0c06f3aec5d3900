// Stand-in for the Asset Store car controller and car camera package: only what the scripts call.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
}

public class RCC_Camera : MonoBehaviour
{
    public GameObject playerCar;

    // The camera follows this car from now on.
    public void SetPlayerCar(GameObject player)
    {
        playerCar = player;
    }
}
