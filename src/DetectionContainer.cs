/*
 * Runs a per-level container-hauling sequence from trigger hits on the object named "Hanger":
 * hooking a container, then dropping it on its matching "C" zone, unlocks the next container. Each
 * step works by toggling colliders, marker children, arrows and the Hanger2 collider and script,
 * all found by scene-object name. Cash is added to PlayerPrefs at fixed steps. After the last drop
 * a coroutine waits two seconds and sets GameSetup.isLevelFinish. Steps only advance in order
 * because each drop is what enables the next container's collider.
 */
using UnityEngine;
using System.Collections;

public class DetectionContainer : MonoBehaviour {

	/// <summary>
	/// Hanger1's children serve as carried-container markers: a pickup branch activates one of
	/// them, and the matching drop branch deactivates that same child.
	/// </summary>
	public GameObject Hanger1;
	/// <summary>
	/// Hanger2's BoxCollider and DetectionContainer are switched on while a container is carried
	/// and off once it is dropped.
	/// </summary>
	public GameObject Hanger2;
	// Use this for initialization
	void Start () {
		// Hanger2 starts with its collider and script off, so it stays inactive until the first
		// container is hooked.
		Hanger2.GetComponent<BoxCollider>().enabled= false ; 
		Hanger2.GetComponent<DetectionContainer>().enabled= false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Routing goes by scene name, so a level not listed here, such as "level3", makes no progress
	/// and gives no cash; "level4" reuses the level 1 sequence.
	/// </summary>
	void OnTriggerEnter(Collider col){
		Debug.Log ("Trigger   "+col.name);
		if(Application.loadedLevelName=="level1"){
			TriggerForLevel1(col);
		}else if(Application.loadedLevelName=="level2"){
			TriggerForLevel2(col);
		}else if(Application.loadedLevelName=="level4"){
			TriggerForLevel1(col);
		}else if(Application.loadedLevelName=="level5"){
			TriggerForLevel5(col);
		}
        
	}
	/// <summary>
	/// Runs three containers. Hanger1 children 0, 1 and 2 each mark one carried container, and cash
	/// rises by 1000 at the second pickup and 1000 at the final drop, so a saved Cash of 500 ends
	/// at 2500.
	/// </summary>
	void TriggerForLevel1(Collider col){
				// Only the instance on the object named "Hanger" acts, so the same script on
				// Hanger2 or other objects ignores these hits.
				if(this.gameObject.name=="Hanger"){
			// Pickup: hide arrow 1's parent, open drop zone C1 and show its child 1 marker, and
			// mark this hook's child 0 as carrying.
			if(col.gameObject.name=="ContainerOne"){
				GameObject.Find("Arrow1").transform.parent.gameObject.SetActive(false);
				GameObject.Find ("C1").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("C1").transform.GetChild(1).gameObject.SetActive(true);
				transform.GetChild(0).gameObject.SetActive(true);
				Hanger2.GetComponent<BoxCollider>().enabled= true ;
				Hanger2.GetComponent<DetectionContainer>().enabled= true;

			}else if(col.gameObject.name=="C1"){
				// Drop on C1: close C1 and Hanger2 again, show C1's child 0 as filled, then unlock
				// ContainerTwo's collider and show Arrow2. Without this, ContainerTwo could never
				// be hooked.
				Hanger2.GetComponent<BoxCollider>().enabled= false ;
				Hanger2.GetComponent<DetectionContainer>().enabled= false;
				GameObject.Find ("C1").GetComponent<BoxCollider>().enabled=false;
				GameObject.Find ("C1").transform.GetChild(1).gameObject.SetActive(false);
				col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				GameObject.Find ("ContainerTwo").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("Arrow2").GetComponent<MeshRenderer>().enabled=true;
				Hanger1.transform.GetChild(0).gameObject.SetActive(false);

				
			}else if(col.gameObject.name=="ContainerTwo"){
				// Second pickup follows the same pattern as ContainerOne but lights Hanger1 child
				// 1 instead.
				Hanger2.GetComponent<BoxCollider>().enabled= true ;
				Hanger2.GetComponent<DetectionContainer>().enabled= true;
				GameObject.Find ("C2").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("C2").transform.GetChild(1).gameObject.SetActive(true);
				GameObject.Find("Arrow2").transform.parent.gameObject.SetActive(false);
				Hanger1.transform.GetChild(1).gameObject.SetActive(true);
				// PlayerPrefs.GetInt returns 0 for a missing key, so a first run saves 1000.
				PlayerPrefs.SetInt("Cash",(PlayerPrefs.GetInt("Cash")+1000));
			}else if(col.gameObject.name=="C2"){
				// Drop on C2 unlocks ContainerThree and clears the child 1 marker.
				Hanger2.GetComponent<BoxCollider>().enabled= false ;
				Hanger2.GetComponent<DetectionContainer>().enabled= false;
				GameObject.Find ("C2").GetComponent<BoxCollider>().enabled=false;
				GameObject.Find ("C2").transform.GetChild(1).gameObject.SetActive(false);
				col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				GameObject.Find ("ContainerThree").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("Arrow3").GetComponent<MeshRenderer>().enabled=true;
				Hanger1.transform.GetChild(1).gameObject.SetActive(false);
				
				
			}else if(col.gameObject.name=="ContainerThree"){
				// Final pickup lights Hanger1 child 2.
				Hanger2.GetComponent<BoxCollider>().enabled= true ;
				Hanger2.GetComponent<DetectionContainer>().enabled= true;
				GameObject.Find ("C3").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find ("C3").transform.GetChild(1).gameObject.SetActive(true);
				GameObject.Find("Arrow3").transform.parent.gameObject.SetActive(false);
				Hanger1.transform.GetChild(2).gameObject.SetActive(true);
			}
			else if(col.gameObject.name=="C3"){
				// Final drop: no further container is unlocked; the second 1000 is added and the
				// level-finish delay starts.
				Hanger2.GetComponent<BoxCollider>().enabled= false ;
				Hanger2.GetComponent<DetectionContainer>().enabled= false;
				GameObject.Find ("C3").GetComponent<BoxCollider>().enabled = false;
				GameObject.Find ("C3").transform.GetChild(1).gameObject.SetActive(false);
				col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				Hanger1.transform.GetChild(2).gameObject.SetActive(false);
				PlayerPrefs.SetInt("Cash",(PlayerPrefs.GetInt("Cash")+1000));
				// Runs on this component, so it only completes while this object stays active.
				StartCoroutine(MissionClear());
			}
		}
	}
	/// <summary>
	/// Runs five containers, all marked with Hanger1 child 0. It adds 1000 at the fourth pickup and
	/// 1500 at the final drop, 2500 in all.
	/// </summary>
	void TriggerForLevel2(Collider col){
		// Same name guard as in TriggerForLevel1.
		if(this.gameObject.name=="Hanger"){
			if(col.gameObject.name=="ContainerOne"){
				GameObject.Find("Arrow1").transform.parent.gameObject.SetActive(false);
				GameObject.Find ("C1").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("C1").transform.GetChild(1).gameObject.SetActive(true);
				transform.GetChild(0).gameObject.SetActive(true);
				Hanger2.GetComponent<BoxCollider>().enabled= true ;
				Hanger2.GetComponent<DetectionContainer>().enabled= true;
				
			}else if(col.gameObject.name=="C1"){
				Hanger2.GetComponent<BoxCollider>().enabled= false ;
				Hanger2.GetComponent<DetectionContainer>().enabled= false;
				GameObject.Find ("C1").GetComponent<BoxCollider>().enabled=false;
				GameObject.Find ("C1").transform.GetChild(1).gameObject.SetActive(false);
				col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				GameObject.Find ("ContainerTwo").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("Arrow2").GetComponent<MeshRenderer>().enabled=true;
				Hanger1.transform.GetChild(0).gameObject.SetActive(false);

				
			}else if(col.gameObject.name=="ContainerTwo"){
				Hanger2.GetComponent<BoxCollider>().enabled= true ;
				Hanger2.GetComponent<DetectionContainer>().enabled= true;
				GameObject.Find ("C2").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("C2").transform.GetChild(1).gameObject.SetActive(true);
				GameObject.Find("Arrow2").transform.parent.gameObject.SetActive(false);
				// Unlike level 1, every pickup reuses Hanger1 child 0, so one marker toggles on
				// and off for each container.
				Hanger1.transform.GetChild(0).gameObject.SetActive(true);
				
			}else if(col.gameObject.name=="C2"){
				Hanger2.GetComponent<BoxCollider>().enabled= false ;
				Hanger2.GetComponent<DetectionContainer>().enabled= false;
				GameObject.Find ("C2").GetComponent<BoxCollider>().enabled=false;
				GameObject.Find ("C2").transform.GetChild(1).gameObject.SetActive(false);
				col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				GameObject.Find ("ContainerThree").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("Arrow3").GetComponent<MeshRenderer>().enabled=true;
				Hanger1.transform.GetChild(0).gameObject.SetActive(false);
				
			}else if(col.gameObject.name=="ContainerThree"){
				Hanger2.GetComponent<BoxCollider>().enabled= true ;
				Hanger2.GetComponent<DetectionContainer>().enabled= true;
				GameObject.Find ("C3").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find ("C3").transform.GetChild(1).gameObject.SetActive(true);
				GameObject.Find("Arrow3").transform.parent.gameObject.SetActive(false);
				Hanger1.transform.GetChild(0).gameObject.SetActive(true);
			}
			else if(col.gameObject.name=="C3"){
				Hanger2.GetComponent<BoxCollider>().enabled= false ;
				Hanger2.GetComponent<DetectionContainer>().enabled= false;
				GameObject.Find ("C3").GetComponent<BoxCollider>().enabled = false;
				GameObject.Find ("C3").transform.GetChild(1).gameObject.SetActive(false);
				col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				// C3 leads on to ContainerFour here instead of ending the level.
				GameObject.Find ("ContainerFour").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("Arrow4").GetComponent<MeshRenderer>().enabled=true;
				Hanger1.transform.GetChild(0).gameObject.SetActive(false);
				
			}else if(col.gameObject.name=="ContainerFour"){
				Hanger2.GetComponent<BoxCollider>().enabled= true ;
				Hanger2.GetComponent<DetectionContainer>().enabled= true;
				GameObject.Find ("C4").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find ("C4").transform.GetChild(1).gameObject.SetActive(true);
				GameObject.Find("Arrow4").transform.parent.gameObject.SetActive(false);
				Hanger1.transform.GetChild(0).gameObject.SetActive(true);
				// The level's first payout comes at the fourth pickup: Cash 0 becomes 1000.
				PlayerPrefs.SetInt("Cash",(PlayerPrefs.GetInt("Cash")+1000));
				
			}
			else if(col.gameObject.name=="C4"){
				Hanger2.GetComponent<BoxCollider>().enabled= false ;
				Hanger2.GetComponent<DetectionContainer>().enabled= false;
				GameObject.Find ("C4").GetComponent<BoxCollider>().enabled = false;
				GameObject.Find ("C4").transform.GetChild(1).gameObject.SetActive(false);
				col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				// C4 leads on to ContainerFive.
				GameObject.Find ("ContainerFive").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("Arrow5").GetComponent<MeshRenderer>().enabled=true;
				Hanger1.transform.GetChild(0).gameObject.SetActive(false);
				
			}else if(col.gameObject.name=="ContainerFive"){
				Hanger2.GetComponent<BoxCollider>().enabled= true ;
				Hanger2.GetComponent<DetectionContainer>().enabled= true;
				GameObject.Find ("C5").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find ("C5").transform.GetChild(1).gameObject.SetActive(true);
				GameObject.Find("Arrow5").transform.parent.gameObject.SetActive(false);
				Hanger1.transform.GetChild(0).gameObject.SetActive(true);
			}
			else if(col.gameObject.name=="C5"){
				Hanger2.GetComponent<BoxCollider>().enabled= false ;
				Hanger2.GetComponent<DetectionContainer>().enabled= false;
				GameObject.Find ("C5").GetComponent<BoxCollider>().enabled = false;
				GameObject.Find ("C5").transform.GetChild(1).gameObject.SetActive(false);
				col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				Hanger1.transform.GetChild(0).gameObject.SetActive(false);
				// Final payout: 1500, so Cash 1000 becomes 2500.
				PlayerPrefs.SetInt("Cash",(PlayerPrefs.GetInt("Cash")+1500));
				// Each C5 hit adds cash and starts another coroutine; it is kept to one hit
				// because C5's collider is disabled just above.
				StartCoroutine(MissionClear());
			}
		}
	}
	/// <summary>
	/// Runs four containers with Hanger1 children 0 to 3, one per container, and adds a single 3000
	/// at the last drop.
	/// </summary>
	void TriggerForLevel5(Collider col){
		if(this.gameObject.name=="Hanger"){
			if(col.gameObject.name=="ContainerOne"){
				GameObject.Find("Arrow1").transform.parent.gameObject.SetActive(false);
				GameObject.Find ("C1").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("C1").transform.GetChild(1).gameObject.SetActive(true);
				transform.GetChild(0).gameObject.SetActive(true);
				Hanger2.GetComponent<BoxCollider>().enabled= true ;
				Hanger2.GetComponent<DetectionContainer>().enabled= true;
				
			}else if(col.gameObject.name=="C1"){
				Hanger2.GetComponent<BoxCollider>().enabled= false ;
				Hanger2.GetComponent<DetectionContainer>().enabled= false;
				GameObject.Find ("C1").GetComponent<BoxCollider>().enabled=false;
				GameObject.Find ("C1").transform.GetChild(1).gameObject.SetActive(false);
				col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				GameObject.Find ("ContainerTwo").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("Arrow2").GetComponent<MeshRenderer>().enabled=true;
				Hanger1.transform.GetChild(0).gameObject.SetActive(false);

				
			}else if(col.gameObject.name=="ContainerTwo"){
				Hanger2.GetComponent<BoxCollider>().enabled= true ;
				Hanger2.GetComponent<DetectionContainer>().enabled= true;
				GameObject.Find ("C2").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("C2").transform.GetChild(1).gameObject.SetActive(true);
				GameObject.Find("Arrow2").transform.parent.gameObject.SetActive(false);
				// Second container uses marker child 1, as in level 1.
				Hanger1.transform.GetChild(1).gameObject.SetActive(true);
				
			}else if(col.gameObject.name=="C2"){
				Hanger2.GetComponent<BoxCollider>().enabled= false ;
				Hanger2.GetComponent<DetectionContainer>().enabled= false;
				GameObject.Find ("C2").GetComponent<BoxCollider>().enabled=false;
				GameObject.Find ("C2").transform.GetChild(1).gameObject.SetActive(false);
				col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				GameObject.Find ("ContainerThree").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("Arrow3").GetComponent<MeshRenderer>().enabled=true;
				Hanger1.transform.GetChild(1).gameObject.SetActive(false);
				
			}else if(col.gameObject.name=="ContainerThree"){
				Hanger2.GetComponent<BoxCollider>().enabled= true ;
				Hanger2.GetComponent<DetectionContainer>().enabled= true;
				GameObject.Find ("C3").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find ("C3").transform.GetChild(1).gameObject.SetActive(true);
				GameObject.Find("Arrow3").transform.parent.gameObject.SetActive(false);
				Hanger1.transform.GetChild(2).gameObject.SetActive(true);
			}
			else if(col.gameObject.name=="C3"){
				Hanger2.GetComponent<BoxCollider>().enabled= false ;
				Hanger2.GetComponent<DetectionContainer>().enabled= false;
				GameObject.Find ("C3").GetComponent<BoxCollider>().enabled = false;
				GameObject.Find ("C3").transform.GetChild(1).gameObject.SetActive(false);
				col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				GameObject.Find ("ContainerFour").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("Arrow4").GetComponent<MeshRenderer>().enabled=true;
				Hanger1.transform.GetChild(2).gameObject.SetActive(false);
				
			}else if(col.gameObject.name=="ContainerFour"){
				Hanger2.GetComponent<BoxCollider>().enabled= true ;
				Hanger2.GetComponent<DetectionContainer>().enabled= true;
				GameObject.Find ("C4").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find ("C4").transform.GetChild(1).gameObject.SetActive(true);
				GameObject.Find("Arrow4").transform.parent.gameObject.SetActive(false);
				// Fourth container uses marker child 3, so Hanger1 needs at least four children
				// here.
				Hanger1.transform.GetChild(3).gameObject.SetActive(true);
				
			}
			else if(col.gameObject.name=="C4"){
				Hanger2.GetComponent<BoxCollider>().enabled= false ;
				Hanger2.GetComponent<DetectionContainer>().enabled= false;
				GameObject.Find ("C4").GetComponent<BoxCollider>().enabled = false;
				GameObject.Find ("C4").transform.GetChild(1).gameObject.SetActive(false);
				col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				Hanger1.transform.GetChild(3).gameObject.SetActive(false);
				// The only payout in this level: Cash 200 becomes 3200.
				PlayerPrefs.SetInt("Cash",(PlayerPrefs.GetInt("Cash")+3000));
				StartCoroutine(MissionClear());
			}
		}
	}
	/// <summary>
	/// Signals level completion after a pause; GameSetup is expected to watch isLevelFinish.
	/// </summary>
	IEnumerator MissionClear(){
		// Measured in scaled time, so a Time.timeScale of 0 holds the flag back.
		yield return new WaitForSeconds(2f);
		GameSetup.isLevelFinish=true;
		
		
	}
}
