/*
 * Holds scene references that other scripts reach through the object tagged "Refs", plus static
 * run state such as score, elevator count and the global speed scale. Awake stores the starting
 * speed scale so restarts can restore it after gameOver lowers it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Refs : MonoBehaviour
{
    /// <summary>
    /// Runs when the scene loads, before any Start, so it captures speedScale before a game over
    /// changes it.
    /// </summary>
    private void Awake()
    {
        Refs.initialSpeedScale = Refs.speedScale;
    }

    public static float initialSpeedScale;

    public GameObject Elevator;

    public ElevatorController elevatorController;

    public GameObject Reward;

    public GameObject MainMenu;

    public GameObject MoreMenu;

    public GameObject GemsMenu;

    public GameObject InGameScore;

    public GameObject InGameMenu;

    public GameObject TutorialMenu;

    public GameObject PrizeMachine;

    public GameObject CharactersMenu;

    public GameObject CharSelect;

    public static int score = 0;

    public static string lastCircle = string.Empty;

    /// <summary>
    /// 2 at first load; gameOver sets 0.1 and restarts copy initialSpeedScale back.
    /// </summary>
    public static float speedScale = 2f;

    public GameObject EndMenu;

    public GameObject Gifts;

    public GameObject SpawnCircles;

    public SpawnExplosion spawnExplosion;

    public static int elevators = 0;

    public GameObject gemsUpdate;

    public List<GameObject> rocks;
}
