/*
 * Drives a pressure plate. While a player-type object stands on it, it plays its own press
 * animation and shows, hides or animates up to four linked objects, and leaving undoes that. Three
 * flags set the mode. With Animated off, appear picks whether the linked objects are activated or
 * deactivated on press. With Animated on, InverseAnimated picks whether their Animator "Anim"
 * value goes to 0 or 1 on press, and Start presets the inverse targets to 1. A yellow variant only
 * animates itself and, on player entry, sets CanvasScriptMine.ChangeSwitchPlayer, which stops
 * character switching. A pick-up variant starts a timed coroutine that swaps Player and UpPicker
 * objects.
 */
using System.Collections;
using UnityEngine;

public class Button : MonoBehaviour {

    /// <summary>
    /// Cleared after the click plays in OnTriggerStay and set again on exit or release, so the
    /// sound plays once per press rather than on every physics step.
    /// </summary>
    public bool playAudio = true;
    public Animator anim;
    public bool appear = true;
    public GameObject otherObject;
    public GameObject otherObject1;
    public GameObject otherObject2;
    public GameObject otherObject3;
    public bool Animated;
	public bool InverseAnimated;
    public bool isPickUpButton;
    public GameObject playerObj;
    public GameObject pickUpObjects;
    /// <summary>
    /// Reset at the start of each swap and set when the first replacement player is spawned, so
    /// only that one is made playable.
    /// </summary>
    private bool spawnedFirst;
    /// <summary>
    /// Guards the swap. It stays false from the first stay contact until waitAndChange finishes, so
    /// OnTriggerStay, which runs every step, starts only one coroutine at a time.
    /// </summary>
    private bool canPickUpChange = true;
    public bool isYellowButton;

    // Use this for initialization
    void Start() {
        // Inverse-animated targets start at Anim 1, so pressing, which sets them to 0, runs them
        // in reverse.
        if (InverseAnimated)
        {
			if(otherObject != null)
            	otherObject.GetComponent<Animator>().SetInteger("Anim", 1);
			if(otherObject1 != null)
            	otherObject1.GetComponent<Animator>().SetInteger("Anim", 1);
			if(otherObject2 != null)
            	otherObject2.GetComponent<Animator>().SetInteger("Anim", 1);
			if(otherObject3 != null)
            	otherObject3.GetComponent<Animator>().SetInteger("Anim", 1);
        }
    }

    void OnTriggerEnter(Collider collider) {
        // Yellow branch on entry latches the canvas flag that blocks SwitchPlayer; nothing in this
        // class sets it back.
        if (isYellowButton && collider.gameObject.tag == "Player") {
            GameObject.FindGameObjectWithTag("Canvas").GetComponent<CanvasScriptMine>().ChangeSwitchPlayer = true;
            playAudio = true;
            GetComponent<AudioSource>().Play();
            anim.SetInteger("Anim", 0);
        }

        // An object tagged PlayerDead entering the plate releases it with the same restore as
        // OnTriggerExit. Targets appear when appear is false and hide when it is true, and
        // animated ones return to 0, or to 1 when inverse.
        if (collider.gameObject.tag == "PlayerDead") {
            playAudio = true;
            anim.SetInteger("Anim", 0);
            if (!appear && !Animated) {
				if(otherObject != null)
                	otherObject.SetActive(true);
				if(otherObject1 != null)
                	otherObject1.SetActive(true);
				if(otherObject2 != null)
                	otherObject2.SetActive(true);
				if(otherObject3 != null)
                	otherObject3.SetActive(true);
            } else if (!Animated) {
				if(otherObject != null)
                	otherObject.SetActive(false);
				if(otherObject1 != null)
                	otherObject1.SetActive(false);
				if(otherObject2 != null)
                	otherObject2.SetActive(false);
				if(otherObject3 != null)
                	otherObject3.SetActive(false);
            } else if (!InverseAnimated) {
               if(otherObject != null)
                	otherObject.GetComponent<Animator>().SetInteger("Anim", 0);
				if(otherObject1 != null)
                	otherObject1.GetComponent<Animator>().SetInteger("Anim", 0);
				if(otherObject2 != null)
                	otherObject2.GetComponent<Animator>().SetInteger("Anim", 0);
				if(otherObject3 != null)
                	otherObject3.GetComponent<Animator>().SetInteger("Anim", 0);
            } else
            {
				if(otherObject != null)
                	otherObject.GetComponent<Animator>().SetInteger("Anim", 1);
				if(otherObject1 != null)
                	otherObject1.GetComponent<Animator>().SetInteger("Anim", 1);
				if(otherObject2 != null)
                	otherObject2.GetComponent<Animator>().SetInteger("Anim", 1);
				if(otherObject3 != null)
                	otherObject3.GetComponent<Animator>().SetInteger("Anim", 1);
            }
            GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Runs every physics step while a collider stays inside, so everything here repeats each step
    /// except the click and the pick-up swap, which are guarded. The six tags listed are the ones
    /// that count as weight on the plate.
    /// </summary>
    void OnTriggerStay(Collider collider) {
        if (!isYellowButton) {
            if (collider.gameObject.tag == "Player" || collider.gameObject.tag == "PlayerWithSuperPowers" || collider.gameObject.tag == "Brocken" || collider.gameObject.tag == "Feder" || collider.gameObject.tag == "PlayerToKill" || collider.gameObject.tag == "UpPicker") {
                anim.SetInteger("Anim", 1);

                // Pick-up plate sets every UpPicker's Anim to 1 and schedules the swap once.
                if (isPickUpButton && canPickUpChange) {
                    GameObject[] upPickers = GameObject.FindGameObjectsWithTag("UpPicker");

                    foreach (GameObject upPicker in upPickers) {
                        upPicker.GetComponent<Animator>().SetInteger("Anim", 1);
                    }

                    canPickUpChange = false;
                    StartCoroutine(waitAndChange());
                }

                // Press effect: appear true activates the targets and appear false deactivates
                // them. Animated targets get Anim 0 if inverse, which mirrors Start, and Anim 1
                // otherwise.
                if (appear && !Animated) {
					if(otherObject != null)
                    	otherObject.SetActive(true);
					if(otherObject1 != null)
                    	otherObject1.SetActive(true);
					if(otherObject2 != null)
                    	otherObject2.SetActive(true);
					if(otherObject3 != null)
                    	otherObject3.SetActive(true);
                } else if (!Animated) {
					if(otherObject != null)
                    	otherObject.SetActive(false);
					if(otherObject1 != null)
                    	otherObject1.SetActive(false);
					if(otherObject2 != null)
                    	otherObject2.SetActive(false);
					if(otherObject3 != null)
                    	otherObject3.SetActive(false);
                } else if (InverseAnimated)
                {
					if(otherObject != null)
                    	otherObject.GetComponent<Animator>().SetInteger("Anim", 0);
					if(otherObject1 != null)
                    	otherObject1.GetComponent<Animator>().SetInteger("Anim", 0);
					if(otherObject2 != null)
                    	otherObject2.GetComponent<Animator>().SetInteger("Anim", 0);
					if(otherObject3 != null)
                    	otherObject3.GetComponent<Animator>().SetInteger("Anim", 0);
                }else
                {
					if(otherObject != null)
                    	otherObject.GetComponent<Animator>().SetInteger("Anim", 1);
					if(otherObject1 != null)
                    	otherObject1.GetComponent<Animator>().SetInteger("Anim", 1);
					if(otherObject2 != null)
                    	otherObject2.GetComponent<Animator>().SetInteger("Anim", 1);
					if(otherObject3 != null)
                    	otherObject3.GetComponent<Animator>().SetInteger("Anim", 1);
                }

                // Example: a player steps on, the first stay plays the click and clears playAudio,
                // and later stays are silent until exit sets it true again.
                if (playAudio) {
                    GetComponent<AudioSource>().Play();
                    playAudio = false;
                }
            }
        } else if (collider.gameObject.tag == "Player" || collider.gameObject.tag == "PlayerWithSuperPowers" || collider.gameObject.tag == "Brocken" || collider.gameObject.tag == "Feder" || collider.gameObject.tag == "PlayerToKill" || collider.gameObject.tag == "UpPicker") {
            GetComponent<Animator>().SetInteger("Anim", 1);
            if (playAudio) {
                GetComponent<AudioSource>().Play();
                playAudio = false;
            }
        }
    }

    /// <summary>
    /// Release mirrors the press for the same six tags and plays the sound without checking
    /// playAudio.
    /// </summary>
    void OnTriggerExit(Collider collider) {
		if (!isYellowButton) 
		{
			if (collider.gameObject.tag == "UpPicker" || collider.gameObject.tag == "Player" || collider.gameObject.tag == "PlayerWithSuperPowers" || collider.gameObject.tag == "Brocken" || collider.gameObject.tag == "Feder" || collider.gameObject.tag == "PlayerToKill") {
				playAudio = true;
				anim.SetInteger("Anim", 0);
				if (!appear && !Animated) {
					if(otherObject != null)
						otherObject.SetActive(true);
					if(otherObject1 != null)
						otherObject1.SetActive(true);
					if(otherObject2 != null)
						otherObject2.SetActive(true);
					if(otherObject3 != null)
						otherObject3.SetActive(true);
				} else if (!Animated) {
					if(otherObject != null)
						otherObject.SetActive(false);
					if(otherObject1 != null)
						otherObject1.SetActive(false);
					if(otherObject2 != null)
						otherObject2.SetActive(false);
					if(otherObject3 != null)
						otherObject3.SetActive(false);
				} else if (!InverseAnimated)
				{
					if(otherObject != null)
						otherObject.GetComponent<Animator>().SetInteger("Anim", 0);
					if(otherObject1 != null)
						otherObject1.GetComponent<Animator>().SetInteger("Anim", 0);
					if(otherObject2 != null)
						otherObject2.GetComponent<Animator>().SetInteger("Anim", 0);
					if(otherObject3 != null)
						otherObject3.GetComponent<Animator>().SetInteger("Anim", 0);
				}else
				{
					if(otherObject != null)
						otherObject.GetComponent<Animator>().SetInteger("Anim", 1);
					if(otherObject1 != null)
						otherObject1.GetComponent<Animator>().SetInteger("Anim", 1);
					if(otherObject2 != null)
						otherObject2.GetComponent<Animator>().SetInteger("Anim", 1);
					if(otherObject3 != null)
						otherObject3.GetComponent<Animator>().SetInteger("Anim", 1);
				}
				GetComponent<AudioSource>().Play();
			}
		}else if (collider.gameObject.tag == "UpPicker" || collider.gameObject.tag == "Player" || collider.gameObject.tag == "PlayerWithSuperPowers" || collider.gameObject.tag == "Brocken" || collider.gameObject.tag == "Feder" || collider.gameObject.tag == "PlayerToKill") {
            GetComponent<AudioSource>().Play();
            playAudio = true;
            anim.SetInteger("Anim", 0);
        }
    }
    
    /// <summary>
    /// After three seconds every Player becomes a pickUpObjects copy and every UpPicker becomes a
    /// playerObj copy, each at the same position and rotation.
    /// </summary>
    IEnumerator waitAndChange() {
        spawnedFirst = false;
        yield return new WaitForSeconds(3f);
        // Both arrays are read before any Instantiate, so objects spawned in this pass are not
        // swapped back by the second loop.
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        GameObject[] upPickers = GameObject.FindGameObjectsWithTag("UpPicker");

        foreach (GameObject player in players) {
            // Destroy takes effect at the end of the frame, so the transform is still readable for
            // the spawn pose.
            Transform temp = player.transform;
            Destroy(player);
            Instantiate(pickUpObjects, temp.position, temp.rotation);
        }

        foreach (GameObject upPicker in upPickers) {
            Transform temp = upPicker.transform;
            Destroy(upPicker);
            // playerObj must carry PlayerMove. Example: three UpPickers give three new players,
            // and only the first gets CanBePlayed true.
            GameObject newObj = Instantiate(playerObj, temp.position, temp.rotation) as GameObject;
            if (spawnedFirst) {
                newObj.GetComponent<PlayerMove>().CanBePlayed = false;
            } else {
                newObj.GetComponent<PlayerMove>().CanBePlayed = true;
                spawnedFirst = true;
            }
        }

        // Reopens the guard so a later stay can trigger another swap.
        canPickUpChange = true;
    }
}
