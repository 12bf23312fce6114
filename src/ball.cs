/*
 * Runs the shot cycle for the ball the cue stick strikes in a snooker-style game. OnTriggerEnter
 * applies the cue force when the stick enters the trigger, then sets stop half a second later.
 * OnCollisionEnter plays impact sounds and judges the first ball contact against whichever
 * Controller target flag is set. Update waits until every ball has settled, zeros all motion,
 * records a foul if no contact was judged, and starts chupo, which raises next after two seconds.
 * Shot state lives in the statics stop, next and foul, and foul values are written into
 * Controller.minus.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ball : MonoBehaviour {

	/// <summary>
	/// Looked up by name on each cue contact in OnTriggerEnter.
	/// </summary>
	private GameObject cueStick;
    /// <summary>
    /// References to the other balls, found by exact scene name in Main. A ball that is missing, or
    /// not yet found, stays null and is skipped by both the settle check and the zeroing in Update.
    /// The colour names carry the (Clone) suffix that Unity gives instantiated objects.
    /// </summary>
    private GameObject red1;
    private GameObject red2;
    private GameObject red3;
    private GameObject red4;
    private GameObject red5;
    private GameObject red6;
    private GameObject red7;
    private GameObject red8;
    private GameObject red9;
    private GameObject red10;
    private GameObject yellow;
    private GameObject green;
    private GameObject brown;
    private GameObject blue;
    private GameObject pink;
    private GameObject black;

	/// <summary>
	/// Impact sounds: b2b for ball-to-ball, b2s for the cue strike and side for the border. Each
	/// plays only when the PlayerPrefs key sound is 0.
	/// </summary>
	public AudioClip b2b;
	public AudioClip b2s;
	public AudioClip side;
    /// <summary>
    /// Static, so one value is shared by every ball instance. It is set 0.5 s after a strike and
    /// cleared by Update once the table has settled.
    /// </summary>
    [System.NonSerialized]
    public static bool stop;
    /// <summary>
    /// Raised by chupo two seconds after the table settles. Start sets its starting value.
    /// </summary>
    [System.NonSerialized]
    public static bool next;
    /// <summary>
    /// True once this shot's first ball contact has been judged in OnCollisionEnter. Update fouls
    /// the shot if it is still false when the balls stop, and clears it otherwise.
    /// </summary>
    private bool touched;
    /// <summary>
    /// Set when a shot is judged a foul, either on a wrong first contact or when no contact was
    /// judged at all. Within this class, only Start clears it.
    /// </summary>
    [System.NonSerialized]
    public static bool foul;

    
    /// <summary>
    /// Global.mnum is static and outlives this object. Only the first ball to start while mnum is
    /// false begins with next true; every later Start begins with next false and waits for chupo.
    /// </summary>
    public virtual void Start()
    {
        ball.stop = false;
        if (!Global.mnum)
        {
            ball.next = true;
            Global.mnum = true;
        }
        else
        {
            ball.next = false;
        }
        ball.foul = false;
    }

    
    public virtual void Update()
    {
        // Nothing is checked until OnTriggerEnter sets stop, so the settle logic stays idle while
        // a shot is being lined up.
        if (ball.stop)
        {
            // This ball must be below 0.2 and every other found ball below 0.5. The first ball
            // still moving returns early, so the check repeats each frame until the whole table is
            // quiet.
            if (base.rigidbody.velocity.magnitude < 0.2f)
            {
                if (this.red1 != null)
                {
                    if (this.red1.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.red2 != null)
                {
                    if (this.red2.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.red3 != null)
                {
                    if (this.red3.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.red4 != null)
                {
                    if (this.red4.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.red5 != null)
                {
                    if (this.red5.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.red6 != null)
                {
                    if (this.red6.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.red7 != null)
                {
                    if (this.red7.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.red8 != null)
                {
                    if (this.red8.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.red9 != null)
                {
                    if (this.red9.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.red10 != null)
                {
                    if (this.red10.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.yellow != null)
                {
                    if (this.yellow.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.green != null)
                {
                    if (this.green.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.brown != null)
                {
                    if (this.brown.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.blue != null)
                {
                    if (this.blue.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.pink != null)
                {
                    if (this.pink.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                if (this.black != null)
                {
                    if (this.black.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }
                }
                // Clearing stop first makes this block run once per shot. Zeroing linear and
                // angular velocity on every ball removes slow drift that was under the thresholds.
                ball.stop = false;
                base.rigidbody.velocity = Vector3.zero;
                base.rigidbody.angularVelocity = Vector3.zero;
                // Each other ball is zeroed only if it was found, matching the null checks in the
                // settle test.
                if (this.red1 != null)
                {
                    this.red1.rigidbody.velocity = Vector3.zero;
                    this.red1.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.red2 != null)
                {
                    this.red2.rigidbody.velocity = Vector3.zero;
                    this.red2.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.red3 != null)
                {
                    this.red3.rigidbody.velocity = Vector3.zero;
                    this.red3.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.red4 != null)
                {
                    this.red4.rigidbody.velocity = Vector3.zero;
                    this.red4.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.red5 != null)
                {
                    this.red5.rigidbody.velocity = Vector3.zero;
                    this.red5.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.red6 != null)
                {
                    this.red6.rigidbody.velocity = Vector3.zero;
                    this.red6.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.red7 != null)
                {
                    this.red7.rigidbody.velocity = Vector3.zero;
                    this.red7.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.red8 != null)
                {
                    this.red8.rigidbody.velocity = Vector3.zero;
                    this.red8.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.red9 != null)
                {
                    this.red9.rigidbody.velocity = Vector3.zero;
                    this.red9.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.red10 != null)
                {
                    this.red10.rigidbody.velocity = Vector3.zero;
                    this.red10.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.yellow != null)
                {
                    this.yellow.rigidbody.velocity = Vector3.zero;
                    this.yellow.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.green != null)
                {
                    this.green.rigidbody.velocity = Vector3.zero;
                    this.green.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.brown != null)
                {
                    this.brown.rigidbody.velocity = Vector3.zero;
                    this.brown.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.blue != null)
                {
                    this.blue.rigidbody.velocity = Vector3.zero;
                    this.blue.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.pink != null)
                {
                    this.pink.rigidbody.velocity = Vector3.zero;
                    this.pink.rigidbody.angularVelocity = Vector3.zero;
                }
                if (this.black != null)
                {
                    this.black.rigidbody.velocity = Vector3.zero;
                    this.black.rigidbody.angularVelocity = Vector3.zero;
                }
                // chupo raises next only after two seconds, so the foul and minus values set just
                // below are already in place when next turns true.
                base.StartCoroutine(this.chupo());
                // No contact was judged this shot. Either nothing was hit, or only balls the
                // active target ignores were hit, so the shot is a foul.
                if (!this.touched)
                {
                    Debug.Log("FOULLLLL");
                    ball.foul = true;
                    // minus is only raised here, and the first branch matching the active target
                    // flag wins. For example, with pin set and minus at 4, the first two branches
                    // fail and the third raises minus to 6. With bla set, minus becomes 7 whatever
                    // its value.
                    if (Controller.minus < 4 && (((Controller.red || Controller.yel) || Controller.gre) || Controller.bro || Controller.any))
                    {
                        Controller.minus = 4;
                    }
                    else if (Controller.minus < 5 && Controller.blu)
                    {
                        Controller.minus = 5;
                    }
                    else if (Controller.minus < 6 && Controller.pin)
                    {
                        Controller.minus = 6;
                    }
                    else if (Controller.bla)
                    {
                        Controller.minus = 7;
                    }
                }
                else
                {
                    // Reset for the next shot, so a judged contact never carries over.
                    this.touched = false;
                }
            }
        }
    }

    /// <summary>
    /// Started from Update once per settled shot. It delays next by two seconds.
    /// </summary>
    public virtual IEnumerator chupo()
    {
        yield return new WaitForSeconds(2f);
        ball.next = true;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // PlayerPrefs.GetInt returns 0 for a key that was never set, so sounds also play before
        // any setting is saved.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            // The ball-to-ball sound is skipped while Controller.mset is true. In that case a ball
            // contact falls through to the border test, fails it, and plays nothing.
            if (!Controller.mset && (collision.gameObject.name == "red1" || collision.gameObject.name == "red2" || (collision.gameObject.name == "red3" || collision.gameObject.name == "red4" || (collision.gameObject.name == "red5" || collision.gameObject.name == "red6" || (collision.gameObject.name == "red7" || collision.gameObject.name == "red8" || (collision.gameObject.name == "red9" || collision.gameObject.name == "red10" || (collision.gameObject.name == "yellow(Clone)" || collision.gameObject.name == "green(Clone)" || (collision.gameObject.name == "brown(Clone)" || collision.gameObject.name == "blue(Clone)" || (collision.gameObject.name == "pink(Clone)" || collision.gameObject.name == "black(Clone)")))))))))
            {
                base.audio.PlayOneShot(this.b2b);
            }
            else if (collision.gameObject.name == "border")
            {
                base.audio.PlayOneShot(this.side);
            }
        }
        // Only the first contact with a ball counts: once touched is set, later collisions this shot
        // are not judged. Cushion contacts never set it. Nothing is judged while Controller.mset
        // is true.
        if (!this.touched && !Controller.mset)
        {
            // The target flags are tested in a fixed order (red, any, yel, gre, bro, blu, pin,
            // bla), and only the first true one is used.
            if (Controller.red)
            {
                // With red on, any red ball is a legal first contact.
                if (collision.gameObject.name == "red1" || collision.gameObject.name == "red2" || (collision.gameObject.name == "red3" || collision.gameObject.name == "red4" || (collision.gameObject.name == "red5" || collision.gameObject.name == "red6" || (collision.gameObject.name == "red7" || collision.gameObject.name == "red8" || (collision.gameObject.name == "red9" || collision.gameObject.name == "red10")))))
                {
                    Debug.Log("SAHI SHOTTT");
                    this.touched = true;
                }
                else if (collision.gameObject.name == "yellow(Clone)" || collision.gameObject.name == "green(Clone)" || (collision.gameObject.name == "brown(Clone)" || collision.gameObject.name == "blue(Clone)" || (collision.gameObject.name == "pink(Clone)" || collision.gameObject.name == "black(Clone)")))
                {
                    // A colour hit first is a foul, and minus is raised to that colour's value: 4
                    // for yellow, green or brown, 5 for blue, 6 for pink and 7 for black. It is
                    // never lowered. For example, with minus at 5, a first hit on brown fails
                    // every test and leaves 5.
                    if ((collision.gameObject.name == "yellow(Clone)" || collision.gameObject.name == "green(Clone)" || collision.gameObject.name == "brown(Clone)") && Controller.minus < 4)
                    {
                        Controller.minus = 4;
                    }
                    else if (collision.gameObject.name == "blue(Clone)" && Controller.minus < 5)
                    {
                        Controller.minus = 5;
                    }
                    else if (collision.gameObject.name == "pink(Clone)" && Controller.minus < 6)
                    {
                        Controller.minus = 6;
                    }
                    else if (collision.gameObject.name == "black(Clone)")
                    {
                        // Black needs no comparison because 7 is the highest value these branches
                        // write.
                        Controller.minus = 7;
                    }
                    Debug.Log("GALAT SHOTTT");
                    this.touched = true;
                    ball.foul = true;
                }
            }
            else if (Controller.any)
            {
                // With any on, any colour is a legal first contact. The matching t-flag on
                // Controller records which colour was hit.
                if (collision.gameObject.name == "yellow(Clone)" || collision.gameObject.name == "green(Clone)" || (collision.gameObject.name == "brown(Clone)" || collision.gameObject.name == "blue(Clone)" || (collision.gameObject.name == "pink(Clone)" || collision.gameObject.name == "black(Clone)")))
                {
                    Debug.Log("SAHI SHOTTT");
                    this.touched = true;
                    if (collision.gameObject.name == "yellow(Clone)")
                    {
                        Controller.tyel = true;
                    }
                    else if (collision.gameObject.name == "green(Clone)")
                    {
                        Controller.tgre = true;
                    }
                    else if (collision.gameObject.name == "brown(Clone)")
                    {
                        Controller.tbro = true;
                    }
                    else if (collision.gameObject.name == "blue(Clone)")
                    {
                        Controller.tblu = true;
                    }
                    else if (collision.gameObject.name == "pink(Clone)")
                    {
                        Controller.tpin = true;
                    }
                    else if (collision.gameObject.name == "black(Clone)")
                    {
                        Controller.tbla = true;
                    }
                }
                else if (collision.gameObject.name == "red1" || collision.gameObject.name == "red2" || (collision.gameObject.name == "red3" || collision.gameObject.name == "red4" || (collision.gameObject.name == "red5" || collision.gameObject.name == "red6" || (collision.gameObject.name == "red7" || collision.gameObject.name == "red8" || (collision.gameObject.name == "red9" || collision.gameObject.name == "red10")))))
                {
                    // A red hit first while a colour is required is a foul. Here minus is set to 4
                    // directly, without the comparison the other branches use.
                    Controller.minus = 4;
                    Debug.Log("GALAT SHOTTT");
                    this.touched = true;
                    ball.foul = true;
                }
            }
            else if (Controller.yel)
            {
                // From yel onward, only the required colour and higher-valued colours are judged.
                // A red or lower colour hit first leaves touched false, so a later contact is
                // judged instead; if none is, Update fouls the shot.
                if (collision.gameObject.name == "yellow(Clone)")
                {
                    Debug.Log("SAHI SHOTTT");
                    this.touched = true;
                }
                else if (collision.gameObject.name == "green(Clone)" || collision.gameObject.name == "brown(Clone)" || (collision.gameObject.name == "blue(Clone)" || collision.gameObject.name == "pink(Clone)" || collision.gameObject.name == "black(Clone)"))
                {
                    // Example: with yel on, minus at 4 and a first contact on pink, the
                    // green/brown test fails, the blue test fails, and the pink test with 4 < 6
                    // sets minus to 6.
                    if ((collision.gameObject.name == "green(Clone)" || collision.gameObject.name == "brown(Clone)") && Controller.minus < 4)
                    {
                        Controller.minus = 4;
                    }
                    else if (collision.gameObject.name == "blue(Clone)" && Controller.minus < 5)
                    {
                        Controller.minus = 5;
                    }
                    else if (collision.gameObject.name == "pink(Clone)" && Controller.minus < 6)
                    {
                        Controller.minus = 6;
                    }
                    else if (collision.gameObject.name == "black(Clone)")
                    {
                        Controller.minus = 7;
                    }
                    Debug.Log("GALAT SHOTTT");
                    this.touched = true;
                    ball.foul = true;
                }
            }
            else if (Controller.gre)
            {
                if (collision.gameObject.name == "green(Clone)")
                {
                    Debug.Log("SAHI SHOTTT");
                    this.touched = true;
                }
                else if (collision.gameObject.name == "brown(Clone)" || collision.gameObject.name == "blue(Clone)" || (collision.gameObject.name == "pink(Clone)" || collision.gameObject.name == "black(Clone)"))
                {
                    // Brown is the only 4-point foul left once green is the target.
                    if (collision.gameObject.name == "brown(Clone)" && Controller.minus < 4)
                    {
                        Controller.minus = 4;
                    }
                    else if (collision.gameObject.name == "blue(Clone)" && Controller.minus < 5)
                    {
                        Controller.minus = 5;
                    }
                    else if (collision.gameObject.name == "pink(Clone)" && Controller.minus < 6)
                    {
                        Controller.minus = 6;
                    }
                    else if (collision.gameObject.name == "black(Clone)")
                    {
                        Controller.minus = 7;
                    }
                    Debug.Log("GALAT SHOTTT");
                    this.touched = true;
                    ball.foul = true;
                }
            }
            else if (Controller.bro)
            {
                if (collision.gameObject.name == "brown(Clone)")
                {
                    Debug.Log("SAHI SHOTTT");
                    this.touched = true;
                }
                else if (collision.gameObject.name == "blue(Clone)" || collision.gameObject.name == "pink(Clone)" || collision.gameObject.name == "black(Clone)")
                {
                    // With bro on, no 4-point foul can arise, so the lowest value a wrong contact
                    // gives is 5.
                    if (collision.gameObject.name == "blue(Clone)" && Controller.minus < 5)
                    {
                        Controller.minus = 5;
                    }
                    else if (collision.gameObject.name == "pink(Clone)" && Controller.minus < 6)
                    {
                        Controller.minus = 6;
                    }
                    else if (collision.gameObject.name == "black(Clone)")
                    {
                        Controller.minus = 7;
                    }
                    Debug.Log("GALAT SHOTTT");
                    this.touched = true;
                    ball.foul = true;
                }
            }
            else if (Controller.blu)
            {
                if (collision.gameObject.name == "blue(Clone)")
                {
                    Debug.Log("SAHI SHOTTT");
                    this.touched = true;
                }
                else if (collision.gameObject.name == "pink(Clone)" || collision.gameObject.name == "black(Clone)")
                {
                    if (collision.gameObject.name == "pink(Clone)" && Controller.minus < 6)
                    {
                        Controller.minus = 6;
                    }
                    else if (collision.gameObject.name == "black(Clone)")
                    {
                        Controller.minus = 7;
                    }
                    Debug.Log("GALAT SHOTTT");
                    this.touched = true;
                    ball.foul = true;
                }
            }
            else if (Controller.pin)
            {
                // With pin on, pink is the only legal contact, and black is the only wrong contact
                // judged; it always sets 7.
                if (collision.gameObject.name == "pink(Clone)")
                {
                    Debug.Log("SAHI SHOTTT");
                    this.touched = true;
                }
                else if (collision.gameObject.name == "black(Clone)")
                {
                    Controller.minus = 7;
                    Debug.Log("GALAT SHOTTT");
                    this.touched = true;
                    ball.foul = true;
                }
            }
            else if (Controller.bla)
            {
                // Only a black contact is judged here. Other contacts leave touched unset.
                if (collision.gameObject.name == "black(Clone)")
                {
                    Debug.Log("SAHI SHOTTT");
                    this.touched = true;
                }
            }
        }
    }

    /// <summary>
    /// Because this returns IEnumerator, Unity runs it as a coroutine, so the wait below does not
    /// block the frame.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.name == "Cue Stick")
        {
            // Cached for the stop-and-hide steps below.
            this.cueStick = GameObject.Find("Cue Stick");
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                base.audio.PlayOneShot(this.b2s);
            }
            // Force is applied only in the table plane: the x and z of Controller.dir, each
            // multiplied by variable times clevel over 1.5. With dir (0.6, 0, 0.8), variable 10
            // and clevel 3, the force is (12, 0, 16).
            base.rigidbody.AddForce(Controller.dir.x * Controller.variable * Controller.clevel / 1.5f, 0f, Controller.dir.z * Controller.variable * Controller.clevel / 1.5f);
            this.cueStick.rigidbody.velocity = Vector3.zero;
            this.cueStick.rigidbody.angularVelocity = Vector3.zero;
            // A deactivated stick raises no further trigger events until something reactivates it,
            // so one swing gives one force.
            this.cueStick.SetActive(false);
            // The half-second delay lets the ball pick up speed before stop is set. Otherwise
            // Update could see the ball still below 0.2 and end the shot at once.
            yield return new WaitForSeconds(0.5f);
            ball.stop = true;
        }
    }

    /// <summary>
    /// Looks up each other ball by exact scene name. A ball absent at call time stays null and is
    /// treated as settled by Update.
    /// </summary>
    public virtual void Main()
    {
        this.red1 = GameObject.Find("red1");
        this.red2 = GameObject.Find("red2");
        this.red3 = GameObject.Find("red3");
        this.red4 = GameObject.Find("red4");
        this.red5 = GameObject.Find("red5");
        this.red6 = GameObject.Find("red6");
        this.red7 = GameObject.Find("red7");
        this.red8 = GameObject.Find("red8");
        this.red9 = GameObject.Find("red9");
        this.red10 = GameObject.Find("red10");
        this.yellow = GameObject.Find("yellow(Clone)");
        this.green = GameObject.Find("green(Clone)");
        this.brown = GameObject.Find("brown(Clone)");
        this.blue = GameObject.Find("blue(Clone)");
        this.pink = GameObject.Find("pink(Clone)");
        this.black = GameObject.Find("black(Clone)");
    }


}
