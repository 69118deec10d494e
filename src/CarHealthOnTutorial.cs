/*
 * Acts as a one-shot tutorial trigger: when an object named Body enters, every Player-tagged
 * racer's health is set to 15 and the entering racer's to 5.
 */
using UnityEngine;
using System.Collections;

public class CarHealthOnTutorial : MonoBehaviour
{
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter(Collider col)
	{
		Debug.Log (col.name);
		if (col.gameObject.name == "Body")
		{
			GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
			foreach(GameObject player in players)
			{
				player.GetComponentInParent<RacerControl>().totalHealth = 15;
			}
			// Runs after the loop, so the entering racer ends at 5 even if it is also
			// Player-tagged.
			col.GetComponentInParent<RacerControl>().totalHealth = 5;
			gameObject.GetComponent<Collider>().enabled = false;
		}
	}

	IEnumerator ShowInstructions()
	{
		
	
		yield return new WaitForSeconds(0.5f);		
			
	
		
		yield return new WaitForSeconds(1f);	
		
	
		yield return new WaitForSeconds(1f);					
	}

}
