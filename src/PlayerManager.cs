/*
 * Moves the player vertically, taking the Prey object's transform or the Hunter object's parent,
 * depending on LevelGenerator's character. MovingUp and MovingDown set a direction flag and
 * schedule MovingStop. Each FixedUpdate then runs CalculateDistances, CalculateMovement and
 * MoveAndRotate, in that order, which accelerate, tilt and bob the player and cap it near the
 * depth bounds. With CanRoadLineCorrect set, the player steps between four lane heights and snaps
 * to them. DangerousObstacles disables controls and hands FixedUpdate to Sink, which drives the
 * player below maxDepth and then stops level scrolling. Restart defers RestartInvoke, and movement
 * waits until that call has found Prey and Hunter.
 */
using UnityEngine;
using System.Collections;

public class PlayerManager : MonoBehaviour {
    public int CurrentLives;
    public int MaxLives;

    public bool GodMode;

    public bool ImpactOnPlayer;
    public bool CanRotate;
    public bool CanSwinging;
    public bool CanSwingingHorizontal;
    public bool CanRoadLineCorrect;
    /// <summary>
    /// Seconds before MovingStop clears the direction flags; CalculateMovement overwrites it with
    /// 0.24 on every step while CanRoadLineCorrect is set.
    /// </summary>
    public float speed_inertia_move;
    public float speed_inertia_rotate;

    /// <summary>
    /// Lane index into yRoadLine, kept within 1..4; it starts at 2 in Start and in RestartInvoke.
    /// </summary>
    int CurrentRoadLine;
    /// <summary>
    /// Sized 5 so lanes can be indexed 1..4 directly; slot 0 is never filled.
    /// </summary>
    float[] yRoadLine;
    float yRoadLine2;
    float yRoadLine3;
    float yRoadLine4;
    float nearLine;

    public float maxVerticalSpeed;
    public float minVerticalSpeed;
    /// <summary>
    /// minDepth is the upper bound and maxDepth the lower one: distanceToMin measures room above
    /// the player, distanceToMax room below.
    /// </summary>
    public float minDepth = 26;
    public float maxDepth = -26;
    public float maxRotation = 10;
    /// <summary>
    /// Within this distance of a bound, movement toward it stops and movement away from it is
    /// capped.
    /// </summary>
    public float depthEdge = 10;
    /// <summary>
    /// Vertical speed in units per second, multiplied by speed_mn (1.5) when applied in
    /// MoveAndRotate.
    /// </summary>
    [HideInInspector] public float speed;
    float newSpeed;
    /// <summary>
    /// Tilt accumulator: MoveAndRotate sets the z angle to speedRot / rotationDiv.
    /// </summary>
    float speedRot;
    float rotationDiv;
    float distanceToMax;
    float distanceToMin;
    [HideInInspector] public float xPos;
    [HideInInspector] public float yPos;

    bool movingUpward;
    bool movingDown;
    bool sinking;
    [HideInInspector] public bool firstObstacleGenerated;

    Transform thisTransform;

    float speed_mn = 1.5f;
    float speed_dead_mn = 2;

    bool swinging_on;
    Vector3 newRotation = new Vector3(0, 0, 0);
    float X;
    float Y;
    float Z;
    /// <summary>
    /// Vertical bobbing speed; its sign flips whenever the player leaves the band of
    /// character_swinging_limit around character_default_h.
    /// </summary>
    [HideInInspector] public float speed_mn_character_swinging;
    public float character_swinging_limit;
    /// <summary>
    /// Center height of the vertical bobbing.
    /// </summary>
    [HideInInspector] public float character_default_h;
    /// <summary>
    /// Keeps current_h_definition from being scheduled more than once per rest period; each
    /// movement step clears it.
    /// </summary>
    bool definition_h;

    [HideInInspector] public float speed_mn_character_swinging_horizontal;
    public float character_swinging_horizontal_limit;
    /// <summary>
    /// Center x of the horizontal bobbing.
    /// </summary>
    float character_default_l = 5f;

    [HideInInspector] public GameObject Prey;
    [HideInInspector] public GameObject Hunter;
    [HideInInspector] public GameObject inverter;
    [HideInInspector] public bool isPreyCollide;
    [HideInInspector] public bool isHunterCollide;
    /// <summary>
    /// While true FixedUpdate runs normal movement; while false it either sinks or holds speed at
    /// 0.
    /// </summary>
    [HideInInspector] public bool subEnabled = true;
    bool canSink = true;

    Animator anim;
    float RandEvent;

    [HideInInspector]
    public bool RotateInverted;

    [HideInInspector]
    public bool BlockUp;
    [HideInInspector]
    public bool BlockDown;

    [HideInInspector]
    public bool PlayerInPortal;

    /// <summary>
    /// Lane height a lane-mode move stops at, set by MoveUp or MoveDown.
    /// </summary>
    float endY;



    /*
    * SINGLETON
    */

    private static PlayerManager myInstance;
    /// <summary>
    /// Lazily finds the first PlayerManager in the scene and caches it.
    /// </summary>
    public static PlayerManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(PlayerManager)) as PlayerManager;
            }
            return myInstance;
        }
    }

    /// <summary>
    /// Lane heights are read once from the children Line1..Line4 of the "RoadLines" object, so
    /// lanes moved later are not tracked.
    /// </summary>
    void Start () {
        yRoadLine = new float[5];
        yRoadLine[1] = GameObject.Find("RoadLines").transform.FindChild("Line1").transform.position.y;
        yRoadLine[2] = GameObject.Find("RoadLines").transform.FindChild("Line2").transform.position.y;
        yRoadLine[3] = GameObject.Find("RoadLines").transform.FindChild("Line3").transform.position.y;
        yRoadLine[4] = GameObject.Find("RoadLines").transform.FindChild("Line4").transform.position.y;

        // Example: maxVerticalSpeed 20 and maxRotation 10 give rotationDiv 2, so a speedRot of 20
        // tilts the player 10 degrees.
        rotationDiv = maxVerticalSpeed / maxRotation;
        CurrentRoadLine = 2;

        // AnimsEvents runs every second, starting after 0.1 s.
        InvokeRepeating("AnimsEvents", 0.1f, 1f);
    }
	

    /// <summary>
    /// The int overload of Random.Range excludes its maximum, so RandEvent is 1, 2 or 3. Each value
    /// turns on exactly one of the three idle animation bools. Nothing happens until RestartInvoke
    /// has set anim, or when playing as Hunter.
    /// </summary>
    void AnimsEvents()
    {
        RandEvent = Random.Range(1, 4);
        if(anim && LevelGenerator.Instance.Character == LevelGenerator.GameCharacter.Prey)
        {
            if (RandEvent == 1)
            {
                anim.SetBool("isEar", false);
                anim.SetBool("isEyeAndEar", false);
                anim.SetBool("isEye", true);
            }
            if (RandEvent == 2)
            {
                anim.SetBool("isEye", false);
                anim.SetBool("isEyeAndEar", false);
                anim.SetBool("isEar", true);
            }
            if (RandEvent == 3)
            {
                anim.SetBool("isEye", false);
                anim.SetBool("isEar", false);
                anim.SetBool("isEyeAndEar", true);
            }
        }
    }



    /// <summary>
    /// Rebuilds per-run state. It resolves the moving transform for the chosen character and hides
    /// and untags the inverted child meshes. It then shows and retags the normal ones, and resets
    /// position, movement, bobbing, collision flags and lives.
    /// </summary>
    void RestartInvoke()
    {
        Prey = GameObject.FindWithTag("Player");
        Hunter = GameObject.FindWithTag("Turtle");
        if (LevelGenerator.Instance.Character == LevelGenerator.GameCharacter.Prey)
        {
            thisTransform = Prey.GetComponent<Transform>();
        }
        if (LevelGenerator.Instance.Character == LevelGenerator.GameCharacter.Hunter)
        {
            thisTransform = Hunter.transform.parent.GetComponent<Transform>();
        }
        if (GameObject.FindWithTag("InverterEffects"))
        {
            // When no object carries the InverterEffects tag, the reference kept from the previous
            // call is used.
            inverter = GameObject.FindWithTag("InverterEffects");
        }
        inverter.SetActive(false);
        UI.Instance.ControlInverted = false;

        GameObject.FindWithTag("Player").transform.FindChild("Char_Lemurzin_Invert").GetComponent<Renderer>().enabled = false;
        GameObject.FindWithTag("Player").transform.FindChild("Propeller_Invert").GetComponent<Renderer>().enabled = false;
        GameObject.FindWithTag("Player").transform.FindChild("Char_Lemurzin_Invert").tag = "Untagged";
        GameObject.FindWithTag("Player").transform.FindChild("Propeller_Invert").tag = "Untagged";

        GameObject.FindWithTag("Player").transform.FindChild("Char_Lemurzin").GetComponent<Renderer>().enabled = true;
        GameObject.FindWithTag("Player").transform.FindChild("Propeller").GetComponent<Renderer>().enabled = true;
        // This retag must come before the Animator lookup below, which finds its object by the
        // "Character" tag.
        GameObject.FindWithTag("Player").transform.FindChild("Char_Lemurzin").tag = "Character";
        GameObject.FindWithTag("Player").transform.FindChild("Propeller").tag = "Propeller";

        anim = GameObject.FindWithTag("Character").GetComponent<Animator>();

        // Upright again; the next MoveAndRotate overwrites it through eulerAngles when CanRotate
        // is set.
        thisTransform.rotation = Quaternion.identity;

        xPos = 5;
        yPos = -10;

        movingUpward = false;
        movingDown = false;
        subEnabled = true;
        canSink = true;
        sinking = false;
        firstObstacleGenerated = false;

        definition_h = false;
        character_default_h = -10;
        swinging_on = false;

        // Cancelled so a pending capture cannot overwrite the bobbing center that was just reset.
        if (IsInvoking("current_h_definition")) CancelInvoke("current_h_definition");

        GameObject.FindWithTag("Character").GetComponent<Renderer>().enabled = true;

        if (LevelGenerator.Instance.Character == LevelGenerator.GameCharacter.Prey)
        {
            Prey.GetComponent<Collider>().enabled = true;
        }
        if (LevelGenerator.Instance.Character == LevelGenerator.GameCharacter.Hunter)
        {
            Hunter.GetComponent<Collider>().enabled = true;
        }
        isPreyCollide = false;
        isHunterCollide = false;
        CurrentRoadLine = 2;

        if (!LevelsController.Instance.LevelMenuVisible)
        {
            Prey.GetComponent<AudioSource>().Play();
        }
        else
        {
            Prey.GetComponent<AudioSource>().Stop();
        }

        CurrentLives = MaxLives;
        UI.Instance.ShowCurrentLives();
    }



    /// <summary>
    /// Defers the reset by one frame's duration instead of running it at once.
    /// </summary>
    public void Restart()
    {
        Invoke("RestartInvoke", Time.deltaTime);
    }


    /// <summary>
    /// CalculateMovement relies on the distances computed just before it in the same step. When
    /// controls are off and the player is not sinking, speed is zeroed and the player holds still.
    /// </summary>
    void FixedUpdate () {
        if (subEnabled)
        {
            if (Prey && Hunter)
            {
                CalculateDistances();
                CalculateMovement();
                MoveAndRotate();
            }
        }
        else
        {
            if (sinking)
            {
                Sink();
            }
            else
            {
                speed = 0;
            }
        }
    }
    


    /// <summary>
    /// Input counts only while Time.timeScale is exactly 1, so paused or slowed time ignores it;
    /// inverted controls swap the direction.
    /// </summary>
    public void MovingDown()
    {
        if (Time.timeScale == 1)
        {
            if (!UI.Instance.ControlInverted)
            {
                MoveDown(speed_inertia_move);
            }
            else if (UI.Instance.ControlInverted)
            {
                MoveUp(speed_inertia_move);
            }
        }
    }



    public void MovingUp()
    {
        if (Time.timeScale == 1)
        {
            if (!UI.Instance.ControlInverted)
            {
                MoveUp(speed_inertia_move);
            }
            else if (UI.Instance.ControlInverted)
            {
                MoveDown(speed_inertia_move);
            }
        }
    }



    /// <summary>
    /// The collider argument is not read. Sinking starts only if a collide flag is already set, and
    /// only once, because later calls see sinking as true.
    /// </summary>
    public void DangerousObstacles(Collider col)
    {
        if (isPreyCollide || isHunterCollide)
        {
            if (!sinking && canSink)
            {
                sinking = true;
                DisableControls();
            }
        }
    }



    void CalculateDistances()
    {
        distanceToMax = thisTransform.position.y - maxDepth;
        distanceToMin = minDepth - thisTransform.position.y;
    }



    /// <summary>
    /// Applies the current direction to speed and speedRot, handles the depth bounds and lane
    /// snapping, and sets the animator flags for Prey.
    /// </summary>
    void CalculateMovement()
    {
        if (CanRoadLineCorrect) speed_inertia_move = 0.24f;
        // Если мы двигаемся наверх
        if (movingUpward)
        {
            if (LevelGenerator.Instance.Character == LevelGenerator.GameCharacter.Prey)
            {
                anim.SetBool("isEye", false);
                anim.SetBool("isEar", false);
                anim.SetBool("isEyeAndEar", false);
                anim.SetBool("isUp", true);
                anim.SetBool("isDown", false);
            }

            // Example: with maxVerticalSpeed 20, a 0.02 s step and minVerticalSpeed 5, a speed of
            // 0 becomes 0.4 and then jumps to 5.4. A reversal therefore starts with at least the
            // minimum speed.
            speed += Time.deltaTime * maxVerticalSpeed;
            if (Mathf.Abs(speed) < minVerticalSpeed)
            {
                speed += minVerticalSpeed;
            }
            speedRot += Time.deltaTime * maxVerticalSpeed;

            definition_h = false;
            swinging_on = false;

            // Near the top the climb stops dead and the tilt eases back.
            if (distanceToMin < depthEdge)
            {
                anim.SetBool("isUp", false);
                RotateBackCalculate();
                speed = 0;
            }
            else if (distanceToMax < depthEdge)
            {
                RotateBackCalculate();
                // newSpeed is assigned only in Sink, so this compares against the last value Sink
                // left.
                if (newSpeed > speed)
                {
                    speed = newSpeed;
                }
            }

            // Lane mode: once the player reaches the target lane height it is clamped there and
            // the climb ends.
            if (thisTransform.position.y >= endY && CanRoadLineCorrect)
            {
                thisTransform.position = new Vector3(thisTransform.position.x, endY, thisTransform.position.z);
                movingUpward = false;
            }
        }
        // Если мы двигаемся вниз
        else if (movingDown)
        {
            if (LevelGenerator.Instance.Character == LevelGenerator.GameCharacter.Prey)
            {
                anim.SetBool("isEye", false);
                anim.SetBool("isEar", false);
                anim.SetBool("isEyeAndEar", false);
                anim.SetBool("isDown", true);
                anim.SetBool("isUp", false);
            }

            speed -= Time.deltaTime * maxVerticalSpeed;
            if (Mathf.Abs(speed) < minVerticalSpeed)
            {
                speed -= minVerticalSpeed;
            }
            speedRot -= Time.deltaTime * maxVerticalSpeed;

            definition_h = false;
            swinging_on = false;

            if (distanceToMax < depthEdge)
            {
                RotateBackCalculate();
                anim.SetBool("isDown", false);
                speed = 0;
            }
            else if (distanceToMin < depthEdge)
            {
                RotateBackCalculate();
                if (newSpeed < speed)
                {
                    speed = newSpeed;
                }
            }

            // Lane mode: the descent is clamped at the target lane height.
            if (thisTransform.position.y <= endY && CanRoadLineCorrect)
            {
                thisTransform.position = new Vector3(thisTransform.position.x, endY, thisTransform.position.z);
                movingDown = false;
            }
        }
        // Если мы не двигаемся, то действия выбора линии дороги отсутствуют
        else if (!movingDown && !movingUpward && !CanRoadLineCorrect)
        {
            if (LevelGenerator.Instance.Character == LevelGenerator.GameCharacter.Prey)
            {
                anim.SetBool("isDown", false);
                anim.SetBool("isUp", false);
            }
            RotateBackCalculate();

            swinging_on = true;
            speed = 0;
        }
        // Если мы не двигаемся, то действия выбора линии дороги присутствуют
        else if (!movingDown && !movingUpward && CanRoadLineCorrect)
        {
            // centering all line
            if (LevelGenerator.Instance.Character == LevelGenerator.GameCharacter.Prey)
            {
                anim.SetBool("isDown", false);
                anim.SetBool("isUp", false);
            }
            if (CanRoadLineCorrect && !CanSwinging)
            {
                if (!definition_h) Invoke("current_h_definition", 0.1f);
                definition_h = true;
            }
            // At rest the player is snapped onto its current lane, and the bobbing is centered on
            // that lane. This also completes a move that MovingStop cut short.
            if (character_default_h != yRoadLine[CurrentRoadLine])
            {
                thisTransform.position = new Vector3(thisTransform.position.x, yRoadLine[CurrentRoadLine], thisTransform.position.z);
            }
            character_default_h = yRoadLine[CurrentRoadLine];

            RotateBackCalculate();
            swinging_on = true;
            speed = 0;
        }
    }



    /// <summary>
    /// Moves speedRot toward 0 at three times the build-up rate, clamping at 0 so it never
    /// overshoots. Example: speedRot 2, step 0.02 s, maxVerticalSpeed 20 gives a 1.2 reduction per
    /// step: 2, 0.8, then 0.
    /// </summary>
    void RotateBackCalculate()
    {
        if (speedRot < 0)
        {
            speedRot += Time.deltaTime * maxVerticalSpeed * 3f;
            if (speedRot >= 0)
            {
                speedRot = 0;
            }
        }

        if (speedRot > 0)
        {
            speedRot -= Time.deltaTime * maxVerticalSpeed * 3f;
            if (speedRot <= 0)
            {
                speedRot = 0;
            }
        }
    }



    /// <summary>
    /// Applies the tilt (only when CanRotate is set) and the vertical motion, then the bobbing.
    /// Vertical bobbing moves the player only while at rest (swinging_on). Horizontal bobbing runs
    /// only for Prey, around x = 5.
    /// </summary>
    void MoveAndRotate()
    {
        newRotation.z = speedRot / rotationDiv;
        if(CanRotate) thisTransform.eulerAngles = newRotation;
        thisTransform.position += Vector3.up * speed * Time.deltaTime * speed_mn;

        if (CanSwinging)
        {
            if (!definition_h) Invoke("current_h_definition", 0.6f);
            definition_h = true;

            if (thisTransform.position.y > character_default_h + character_swinging_limit)
                speed_mn_character_swinging = -speed_mn_character_swinging;
            if (thisTransform.position.y <= character_default_h - character_swinging_limit)
                speed_mn_character_swinging = -speed_mn_character_swinging;
            if (swinging_on)
            {
                thisTransform.position -= speed_mn_character_swinging * Vector3.up * Time.deltaTime;
            }
        }

        if (CanSwingingHorizontal && LevelGenerator.Instance.Character == LevelGenerator.GameCharacter.Prey)
        {
            if (thisTransform.position.x > character_default_l + character_swinging_horizontal_limit)
                speed_mn_character_swinging_horizontal = -speed_mn_character_swinging_horizontal;
            if (thisTransform.position.x <= character_default_l - character_swinging_horizontal_limit)
                speed_mn_character_swinging_horizontal = -speed_mn_character_swinging_horizontal;

            // Subtracting Vector3.left means a positive speed moves the player toward +x.
            thisTransform.position -= speed_mn_character_swinging_horizontal * Vector3.left * Time.deltaTime;
        }
    }



    /// <summary>
    /// In free mode, records the player's height at the moment the delayed call fires as the
    /// bobbing center; in lane mode the lane height is used instead.
    /// </summary>
    void current_h_definition()
    {
        if (!CanRoadLineCorrect)
        {
            if (thisTransform)
            {
                character_default_h = thisTransform.position.y;
            }
        }
    }




    /// <summary>
    /// The player accelerates downward at speed_dead_mn times the normal rate toward a floor 5
    /// units below maxDepth. distanceToMin here is the value from the last controlled step, because
    /// CalculateDistances is not called while sinking.
    /// </summary>
    void Sink()
    {
        float dangerous_edge = maxDepth - 5;
        float sinkEdge = 4;

        if (thisTransform)
        {
            float distanceToMaxDanger = thisTransform.position.y - dangerous_edge;

            if (distanceToMin < depthEdge && newSpeed < speed)
            {
                speed = newSpeed;
            }


            if (distanceToMaxDanger > 0.1f)
            {
                speed -= Time.deltaTime * maxVerticalSpeed * speed_dead_mn;

                if (distanceToMaxDanger < sinkEdge)
                {
                    // Within 4 units of the floor the descent is slowed. Example: maxVerticalSpeed
                    // 20, maxDepth -26 gives a floor of -31; at y = -29 newSpeed = 20 * (-2) / 4 =
                    // -10, so a speed of -15 becomes -10.
                    newSpeed = maxVerticalSpeed * (dangerous_edge - thisTransform.position.y) / sinkEdge;

                    if (newSpeed > speed)
                    {
                        speed = newSpeed;
                    }
                }


                MoveAndRotate();

            }
            else
            {
                // Once within 0.1 of the floor, sinking ends and FixedUpdate falls back to holding
                // speed at 0.
                sinking = false;
                StartCoroutine("SinkEffects");
            }
        }
    }



    /// <summary>
    /// After 0.05 s, starts LevelGenerator's StopScrolling coroutine with an argument of 0.05.
    /// </summary>
    IEnumerator SinkEffects()
    {
        yield return new WaitForSeconds(.05f);
        LevelGenerator.Instance.StartCoroutine("StopScrolling", 0.05f);
    }





    /// <summary>
    /// Ignored while BlockUp is set. Each accepted call restarts the MovingStop timer, so repeated
    /// input extends the climb. In lane mode the lane index advances even when the direction flag
    /// stays unset, and the next rest step then snaps the player to that lane.
    /// </summary>
    public void MoveUp(float inertia)
    {
        if (!BlockUp)
        {
            if (CanRoadLineCorrect)
            {
                if (CurrentRoadLine != 4)
                {
                    endY = yRoadLine[CurrentRoadLine + 1];
                    CurrentRoadLine++;

                    if (distanceToMin > 0 && subEnabled)
                    {
                        movingUpward = true;
                        movingDown = false;
                    }

                    if (IsInvoking("MovingStop"))
                    {
                        CancelInvoke("MovingStop");
                    }

                    Invoke("MovingStop", inertia);
                }
                else CurrentRoadLine = 4;
            }
            else
            {
                if (distanceToMin > 0 && subEnabled)
                {
                    movingUpward = true;
                    movingDown = false;
                }

                if (IsInvoking("MovingStop"))
                {
                    CancelInvoke("MovingStop");
                }

                Invoke("MovingStop", inertia);
            }
        }
    }



    /// <summary>
    /// Mirror of MoveUp: lane 1 is the lowest, and a descent needs room below and enabled controls.
    /// </summary>
    public void MoveDown(float inertia)
    {
        if (!BlockDown)
        {
            if (CanRoadLineCorrect)
            {
                if (CurrentRoadLine != 1)
                {
                    endY = yRoadLine[CurrentRoadLine - 1];
                    CurrentRoadLine--;
                    if (distanceToMax > 0 && subEnabled)
                    {
                        movingDown = true;
                        movingUpward = false;
                    }

                    if (IsInvoking("MovingStop"))
                    {
                        CancelInvoke("MovingStop");
                    }

                    Invoke("MovingStop", inertia);
                }
                else CurrentRoadLine = 1;
            }
            else
            {
                if (distanceToMax > 0 && subEnabled)
                {
                    movingDown = true;
                    movingUpward = false;
                }

                if (IsInvoking("MovingStop"))
                {
                    CancelInvoke("MovingStop");
                }

                Invoke("MovingStop", inertia);
            }
        }
    }



    /// <summary>
    /// Clears both directions. In lane mode the next rest step then snaps the player to
    /// CurrentRoadLine.
    /// </summary>
    public void MovingStop()
    {
            movingUpward = false;
            movingDown = false;
    }



    public void EnableControls()
    {
        subEnabled = true;
    }



    /// <summary>
    /// With controls off and not sinking, FixedUpdate keeps speed at 0.
    /// </summary>
    public void DisableControls()
    {
        subEnabled = false;
    }
}
