using UnityEngine;

/// <summary>
/// The level being played: counts its finished tasks and shows the level-complete panel after the last one, or a
/// level-failed panel when the level is lost. Other scripts reach it through Instance, which is set in Awake.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public int CurrentLevel = 1;
    public int TasksInLevel = 1;
    public GameObject LevelCompletePanel;
    public GameObject[] LevelFailedPanels;

    private int m_TasksDone;

    void Awake()
    {
        Instance = this;
    }

    public void TaskComplete()
    {
        m_TasksDone++;
        if (m_TasksDone == TasksInLevel)
        {
            LevelCompletePanel.SetActive(true);
        }
    }

    // panel picks which of the failed panels is shown.
    public void GameLoose(int panel)
    {
        LevelFailedPanels[panel].SetActive(true);
    }
}
