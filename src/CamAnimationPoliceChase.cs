/*
 * Plays a short scripted camera sequence at the start of a police-chase level. It snaps to the
 * object tagged Player2, then shows each of four camera points in turn, waitToSwitch seconds
 * apiece. After a 0.2-second delay, releasing the left mouse button cuts the sequence short,
 * except on level 1. Either way, SkipTime ends it: it releases the player's rigidbody, clears the
 * accelerator flags, moves the level to ENTERCAR and deactivates this object.
 */
using UnityEngine;
using System.Collections;



public class CamAnimationPoliceChase : MonoBehaviour
{
    public GameObject SwitchCamera1;
    public GameObject SwitchCamera2;
    private bool isIncreament = true;
    GameObject skidSound;
    GameObject engine;
    public GameObject[] points;
    private float pitchVal;
    private AudioSource engineSource;
    private GameObject player;
    public GameObject[] arrows;
    public float waitToSwitch = 2f;
    public GameObject text1;
    public GameObject text2;
   
    public GameObject Camera1;
    public GameObject Camera2;
    public GameObject text3;
    public GameObject three;
    public GameObject two;
    public GameObject one;
    private bool dataloaded;

    void Start()
    {
		dataloaded = false;
        StartCoroutine("anim");
    }


    void Update()
    {
        if (engineSource != null)
        {
            // Pitch climbs 0.025 per frame while rising and falls 0.02 per frame once the last
            // point is shown, clamped to 0–3; starting from 0 it tops out after 120 frames.
            if (isIncreament)
                pitchVal = Mathf.Clamp(pitchVal += 0.025f, 0, 3);
            else
                pitchVal = Mathf.Clamp(pitchVal -= 0.02f, 0, 3);

            engineSource.pitch = pitchVal;
        }

        if (Input.GetMouseButtonUp(0) && dataloaded) {
			if (UserPrefs.currentLevel != 1)
				SkipTime ();
		}
    }

    /// <summary>
    /// Deactivating this object also stops the anim coroutine, so an early skip prevents the later
    /// points from being shown.
    /// </summary>
    void SkipTime()
    {
        foreach (GameObject point in points)
            point.SetActive(false);
        UserPrefs.isAccelaratorPressed = false;
        HUDMenuEventListner.isAccel = false;
        player.GetComponent<Rigidbody>().isKinematic = false;
        engineSource = null;
        LevelHandler.Instance.SetCurrentLevelState(LevelHandler.LevelState.ENTERCAR);
        gameObject.SetActive(false);
    }

    IEnumerator anim()
    {
        yield return new WaitForSeconds(0f);
        player = GameObject.FindGameObjectWithTag("Player2");
        transform.position = player.transform.position;
        transform.rotation = player.transform.rotation;
        points[0].SetActive(true);

		yield return new WaitForSeconds (0.2f);
		dataloaded = true;

        yield return new WaitForSeconds(waitToSwitch);
        points[0].SetActive(false);
        points[1].SetActive(true);
        yield return new WaitForSeconds(waitToSwitch);

        points[1].SetActive(false);

        points[2].SetActive(true);
        yield return new WaitForSeconds(waitToSwitch);

        points[2].SetActive(false);

        points[3].SetActive(true);
        isIncreament = false;
        yield return new WaitForSeconds(waitToSwitch);
        SkipTime();
        yield return new WaitForSeconds(0.1f);



    }
}
