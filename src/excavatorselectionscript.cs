/*
 * Runs the truck selection screen: a click is resolved by raycasting from the mouse and matching
 * the hit collider's name. exnumber, from 1 to 4, is the current choice; every frame Update copies
 * it to the static truckColor read by GameSetup, saves it less one as "choice", and sets the truck
 * texture, price and buy button from it. Choice 1 is free; 2, 3 and 4 cost 5000, 8000 and 10000
 * from the saved "Cash" and are owned once their status key holds 1. Select loads the next scene
 * only for an owned or free choice.
 */
using UnityEngine;


//_______________ EXCAVTOR SELCTION_____________#
public class excavatorselectionscript : MonoBehaviour
{
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// Current choice, 1 to 4; the arrow buttons are hidden at each end so it stays in that range.
    /// </summary>
    private int exnumber;
    public TextMesh price;
    public TextMesh cash;
    public Material carMaterial;
    public GameObject leftSelectButton;
    public GameObject rightSelectButton;
    public GameObject buy, cashdialog, Okbutton, yelowbusbar, whitebusbar;
    /// <summary>
    /// Static, so GameSetup in the next scene can read the last choice.
    /// </summary>
    public static int truckColor;
    public Texture texture1, texture2, texture3, texture4;
    public Transform truck;
    /// <summary>
    /// Buttons hidden while the cash dialog is open; at least three are needed, since index 2 is
    /// handled on its own.
    /// </summary>
    public GameObject[] buttons;
    private AudioSource audioSource;
    public AudioClip buttonSound;

    void Start()
    {
        // Each visit starts on the free truck, whatever was chosen before.
        exnumber = 1;
        Debug.Log(PlayerPrefs.GetInt("Cash"));
        cash.text = "$ " + PlayerPrefs.GetInt("Cash");
        if (GetComponent<AudioSource>())
        {
            audioSource = GetComponent<AudioSource>();
        }
        // The inspector value of buttonSound is replaced by the clip loaded from Resources.
        buttonSound = Resources.Load<AudioClip>("button");
    }
    void Update()
    {
        // Copied every frame, before the click handling below, so a select in this frame passes
        // the choice shown.
        truckColor = exnumber;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape and the back button both return to the previous scene index.
            Application.LoadLevel(Application.loadedLevel - 1);
        }
        // Right lowers exnumber, so it is hidden at 1; it is not shown again while the cash dialog
        // is up.
        if (exnumber == 1)
        {
            rightSelectButton.SetActive(false);
        }
        else
            if (!cashdialog.activeSelf)
            {
                rightSelectButton.SetActive(true);
            }
        // Saved zero-based: choice 1 is stored as 0.
        PlayerPrefs.SetInt("choice", exnumber - 1);

        if (exnumber == 1)
        {
            buy.SetActive(false);
            carMaterial.mainTexture = texture1;
            if (!cashdialog.activeSelf)
            {
                leftSelectButton.SetActive(true);
            }
            price.text = "$ 0";
        }
        else
            if (exnumber == 2)
            {
                carMaterial.mainTexture = texture2;
                price.text = "$ 5000";
                Debug.Log(PlayerPrefs.GetInt("redtruckstatus"));
                // Status key 0 means not yet bought, so the buy button shows; 1 means owned.
                if (PlayerPrefs.GetInt("redtruckstatus") == 0)
                {
                    buy.SetActive(true);
                }
                else
                {
                    buy.SetActive(false);
                }
            }
            else
                if (exnumber == 3)
                {
                    carMaterial.mainTexture = texture3;
                    price.text = "$ 8000";
                    Debug.Log(PlayerPrefs.GetInt("backtruckstatus"));
                    if (PlayerPrefs.GetInt("backtruckstatus") == 0)
                    {
                        buy.SetActive(true);
                    }
                    else
                    {
                        buy.SetActive(false);
                    }
                }
                else
                    if (exnumber == 4)
                    {
                        carMaterial.mainTexture = texture4;
                        price.text = "$ 10000";
                        // Left raises exnumber, so it is hidden at the top choice.
                        leftSelectButton.SetActive(false);
                        Debug.Log(PlayerPrefs.GetInt("whitetruckstatus"));
                        if (PlayerPrefs.GetInt("whitetruckstatus") == 0)
                        {
                            buy.SetActive(true);
                        }
                        else
                        {
                            buy.SetActive(false);
                        }
                    }
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Only the nearest collider under the pointer counts, and only on the frame the button
        // goes down.
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log(hit.collider.name);
                // Collider names, not object references, decide the action, so renaming a button
                // in the scene breaks its handler.
                if (hit.collider.name == "left")
                {
                    audio.PlayOneShot(buttonSound);
                    // Each switch resets the truck to the same yaw.
                    truck.eulerAngles = new Vector3(0f, -137.3f, 0f);
                    Debug.Log("left click");
                    exnumber++;
                    Debug.Log("Excavaotr no " + exnumber);
                }
                if (hit.collider.name == "right")
                {
                    audio.PlayOneShot(buttonSound);
                    truck.eulerAngles = new Vector3(0f, -137.3f, 0f);
                    // Stepping back closes any cash dialog and brings back the left button hidden
                    // at choice 4 or by a buy.
                    cashdialog.SetActive(false);
                    Debug.Log("right click");
                    exnumber--;
                    leftSelectButton.SetActive(true);
                    Debug.Log("Excavaotr no " + exnumber);
                }
                if (hit.collider.gameObject .name == "back")
                {
                    audio.PlayOneShot(buttonSound);
                    Application.LoadLevel(Application.loadedLevel - 1);
                }

                if (hit.collider.name == "select")
                {
                    audio.PlayOneShot(buttonSound);
                    cashdialog.SetActive(false);
                    // An unbought paid choice does nothing here; the player must buy it first.
                    if (exnumber > 1)
                    {
                        if (exnumber == 2)
                        {
                            // The scene changes only once this choice's status key is 1.
                            if (PlayerPrefs.GetInt("redtruckstatus") == 1)
                            {
                                Application.LoadLevel(Application.loadedLevel + 1);
                            }
                        }
                        else
                            if (exnumber == 3)
                            {
                                if (PlayerPrefs.GetInt("backtruckstatus") == 1)
                                {
                                    Application.LoadLevel(Application.loadedLevel + 1);
                                }
                            }
                            else
                                if (exnumber == 4)
                                {
                                    if (PlayerPrefs.GetInt("whitetruckstatus") == 1)
                                    {
                                        Application.LoadLevel(Application.loadedLevel + 1);
                                    }
                                }
                    }
                    else
                    {
                        // Choice 1 is free and always loads the next scene.
                        Application.LoadLevel(Application.loadedLevel + 1);
                    }
                }
                if (hit.collider.name == "okbutton")
                {
                    audio.PlayOneShot(buttonSound);
                    rightSelectButton.SetActive(true);
                    leftSelectButton.SetActive(true);
                    Debug.Log("clickitok");
                    cashdialog.SetActive(false);
                    // Restores all but the last entry of buttons, plus index 2's renderer and
                    // collider, undoing what a failed purchase hid.
                    for (int i = 0; i < buttons.Length-1; i++)
                    {
                        buttons[i].SetActive(true);
                        
                    }
                    buttons[2].GetComponent<SpriteRenderer>().enabled = true;
                    buttons[2].GetComponent<BoxCollider>().enabled = true;

                }
                if (hit.collider.name == "buy")
                {

                    // Both arrows hide during a purchase; a successful buy shows left again, and
                    // the next Update shows right while no cash dialog is open.
                    rightSelectButton.SetActive(false);
                    leftSelectButton.SetActive(false);
                    audio.PlayOneShot(buttonSound);
                    
                    if (exnumber > 1)
                    {
                        if (exnumber == 2)
                        {

                            if (PlayerPrefs.GetInt("redtruckstatus") == 0)
                            {
                                // e.g. with 6000 cash choice 2 costs 5000, leaves 1000 and sets
                                // its status to 1; with 4000 the cash dialog opens instead.
                                if (PlayerPrefs.GetInt("Cash") >= 5000)
                                {
                                    PlayerPrefs.SetInt("redtruckstatus", 1);
                                    leftSelectButton.SetActive(true);
                                    PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 5000);
                                    // The cash label is rewritten here in a different layout from
                                    // Start's.
                                    cash.text = PlayerPrefs.GetInt("Cash") + "$";
                                }
                                else
                                {
                                    // Not enough cash: opens the dialog and disables the listed
                                    // buttons until the OK button restores them.
                                    cashdialog.SetActive(true);
                                    for (int i = 0; i < buttons.Length - 1; i++)
                                    {
                                        buttons[i].SetActive(false);

                                    }
                                    buttons[2].GetComponent<SpriteRenderer>().enabled = false;
                                    buttons[2].GetComponent<BoxCollider>().enabled = false;
                                }
                            }
                        }
                        else
                            if (exnumber == 3)
                            {
                                if (PlayerPrefs.GetInt("backtruckstatus") == 0)
                                {
                                    if (PlayerPrefs.GetInt("Cash") >= 8000)
                                    {
                                        PlayerPrefs.SetInt("backtruckstatus", 1);
                                        leftSelectButton.SetActive(true);
                                        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 8000);
                                        cash.text = PlayerPrefs.GetInt("Cash") + "$";
                                    }
                                    else
                                    {
                                        cashdialog.SetActive(true);
                                        for (int i = 0; i < buttons.Length - 1; i++)
                                        {
                                            buttons[i].SetActive(false);

                                        }
                                        buttons[2].GetComponent<SpriteRenderer>().enabled = false;
                                        buttons[2].GetComponent<BoxCollider>().enabled = false;
                                    }
                                }
                            }
                            else
                                if (exnumber == 4)
                                {
                                    // Choice 4 at 10000; left is not reshown on success because
                                    // Update keeps it hidden at the top choice.
                                    if (PlayerPrefs.GetInt("whitetruckstatus") == 0)
                                    {
                                        if (PlayerPrefs.GetInt("Cash") >= 10000)
                                        {
                                            PlayerPrefs.SetInt("whitetruckstatus", 1);
                                            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 10000);
                                            cash.text = PlayerPrefs.GetInt("Cash") + "$";
                                        }
                                        else
                                        {
                                            cashdialog.SetActive(true);
                                            for (int i = 0; i < buttons.Length - 1; i++)
                                            {
                                                buttons[i].SetActive(false);

                                            }
                                            buttons[2].GetComponent<SpriteRenderer>().enabled = false;
                                            buttons[2].GetComponent<BoxCollider>().enabled = false;
                                        }
                                    }
                                }
                    }
                }
            }
        }
    }
}
