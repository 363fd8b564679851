/*
 * Builds a chain of rooms at runtime: each room waits out its buildTime, then spawns one room from
 * its rooms list at its exit, passing itself as prev and charging the new room's cost to the
 * shared RandomMaster.rooms budget. Once the budget is used up, one room spawns an end room and
 * sets RandomMaster.ended, and one second later it sets RandomMaster.ready, after which rooms hide
 * their renderers and exits. Start may lock a room's door and enable the previous room's button to
 * open it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomMaker : MonoBehaviour {

	/// <summary>
	/// Cost of this room; spawning it subtracts roomValue + 1 from RandomMaster.rooms, so a value
	/// of 2 takes a budget of 10 down to 7.
	/// </summary>
	public int roomValue;
    /// <summary>
    /// Lowest RandomMaster.level at which this room may be chosen as a next room.
    /// </summary>
    public int floorMin;
	public int roomNumber;
	public bool endRoomer;
	public List<GameObject> rooms;
    public List<GameObject> endRooms;
	private int endSelect;
	public GameObject prev;
	public Transform exit;
	public bool spawned;
	private Renderer rend;
	private Renderer exitRend;
	private int rand;
	public GameObject endRoom;
	private int locked;
	public GameObject door;
	public GameObject button;
	public float buildTime;
	public bool selected;
	
	private bool readying;
	private float readyCount;

	// Use this for initialization
	void Start () {

		readyCount = 1;
		readying = false;

		buildTime = 0.4f;

		if (endRoomer) {

			Destroy (button);

		}


		rand = Random.Range (0, rooms.Count);
		rend = GetComponent<Renderer>();
		exitRend = exit.gameObject.GetComponent<Renderer> ();

		endSelect = Random.Range (0, endRooms.Count);

		if (!endRoomer) {
			// Integer Random.Range excludes the upper bound, so locked is 0 in one case out of
			// six, and only then is the door locked.
			locked = Random.Range (0, 6);
			if (door != null) {
				if (locked == 0) {

					if (prev != null) {
						
						door.SetActive (true);
						prev.GetComponent<RoomMaker> ().button.SetActive (true);
						// Links the previous room's button to this door, handing the door to its
						// ButPres as the object to hide.
						prev.GetComponent<RoomMaker> ().button.GetComponent<ButPres> ().objectToHide = door;

					}
				
				} else {

					door.SetActive (false);
					if (prev != null) {
						prev.GetComponent<RoomMaker> ().button.SetActive (false);
					}

				}
			}

		} else {

			locked = 99;
			door.SetActive (false);
			prev.GetComponent<RoomMaker> ().button.SetActive (false);

		}

	}

	// Update is called once per frame
	void Update () {

		if (readying) {
			readyCount -= Time.deltaTime;
			if (readyCount <= 0) {
				// Reached one second after the end room was spawned, since readyCount starts at 1.
				RandomMaster.ready = 1;
			}
		}


        if (!endRoomer)
        {

            // Rerolls the candidate every frame until it finds one that is allowed on this level
            // and has a different roomNumber from this room; once selected, the same candidate is
            // kept.
            if(!selected)
            {
                    rand = Random.Range(0, rooms.Count);
            }

            if(rooms[rand].GetComponent<RoomMaker>().floorMin > RandomMaster.level)
            {
                selected = false;
            }
            else if (rooms[rand].GetComponent<RoomMaker>().roomNumber != roomNumber)
            {
                selected = true;
            }
            else
            {
                selected = false;
            }
            
        }

			
			

        

        buildTime -= Time.deltaTime;

		if (buildTime <= 0) {
			
			if (!PossibleExits.waitPlease) {

				if(RandomMaster.ready == 0)
				{
					if (!spawned) {

						if (RandomMaster.rooms > 0) {
                            if(selected == true)
                            {
                                GameObject newRoom = Instantiate(rooms[rand], exit.position, exit.rotation);
                                 
                                newRoom.GetComponent<RoomMaker>().prev = this.gameObject;
                                if(newRoom.GetComponent<RoomMaker>().exit.gameObject.GetComponent<PossibleExits>() != null)
                                {

                                    newRoom.GetComponent<RoomMaker>().exit.gameObject.GetComponent<PossibleExits>().timer = 1;
                                }
                                // Delays the new room's own spawning by one second.
                                newRoom.GetComponent<RoomMaker>().buildTime = 1;
                                RandomMaster.rooms -= (newRoom.GetComponent<RoomMaker>().roomValue + 1);
                                spawned = true;
                            }

							
						} else {
							
							if (!readying && !RandomMaster.ended) {
								
								GameObject endRm = Instantiate (endRooms[endSelect], exit.position, exit.rotation);
								endRm.GetComponent<RoomMaker> ().prev = this.gameObject;
								endRm.GetComponent<RoomMaker> ().buildTime = 1;
								RandomMaster.rooms--;
								spawned = true;
								readying = true;
								RandomMaster.ended = true;
								
							}							
						}
						
					} else {
						
						// After this room has spawned its successor, it hides its own mesh and
						// exit.
						rend.enabled = false;
						exitRend.enabled = false;
						exit.gameObject.SetActive (false);
						
					}
				}
				else{
					
					rend.enabled = false;
					exitRend.enabled = false;
					exit.gameObject.SetActive (false);
					
				}

				
				
			} else {
				
				// While PossibleExits.waitPlease is set, the countdown restarts at one second.
				buildTime = 1;
				
				if (spawned) {
					
					rend.enabled = false;
					exitRend.enabled = false;
					exit.gameObject.SetActive (false);
					
				}
			}
		}
		
	}
}
