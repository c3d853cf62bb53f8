/*
 * Moves a keyboard-controlled sprite with inertia and carries picked-up objects. Update only
 * samples keys into flags, and FixedUpdate consumes them: it handles release requests, changes and
 * clamps velocity, applies friction and drift, moves the transform, keeps it inside the
 * orthographic camera view and pulls each held item toward its contact point. OnTriggerStay2D
 * picks up Grabbable objects or notifies Collectible ones, both only while held items number fewer
 * than maxGrabbables. Held items sit in one list whose index pairs each with an entry of
 * grabbableContacts, so adding or removing an item changes which contact the later items follow.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Player : MonoBehaviour
{
    public string playerName;

    public KeyCode leftKey;

    public KeyCode rightKey;

    public KeyCode upKey;

    public KeyCode downKey;

    public KeyCode releaseNormalKey;

    public KeyCode releaseSpecialKey;

    /// <summary>
    /// Gates Update, FixedUpdate and OnTriggerStay2D; set true in Start and toggled by enable and
    /// disable.
    /// </summary>
    private bool isEnabled;

    public int maxGrabbables;

    /// <summary>
    /// Untyped UnityScript array of held Grabbable components in pickup order. It is created in
    /// Start rather than at declaration, so a call made before Start finds it null.
    /// </summary>
    private UnityScript.Lang.Array grabbables;

    /// <summary>
    /// A held item at list index i is pulled toward grabbableContacts[i].
    /// </summary>
    public Transform[] grabbableContacts;

    public float maxSpeedX;

    public float maxSpeedY;

    public float accelerationX;

    public float accelerationY;

    public float deceleration;

    /// <summary>
    /// Displacement per physics step in world units, added straight to the position with no
    /// Time.deltaTime scaling.
    /// </summary>
    private float vx;

    private float vy;

    private bool leftKeyDown;

    private bool rightKeyDown;

    private bool upKeyDown;

    private bool downKeyDown;

    /// <summary>
    /// Latched press flags: getInput sets them and FixedUpdate clears them once the release has
    /// been handled.
    /// </summary>
    private bool releaseNormalKeyDown;

    private bool releaseSpecialKeyDown;

    public GameObject testGrabbable;

    /// <summary>
    /// Resets velocity and every input flag, creates the empty held-item list and enables the
    /// player.
    /// </summary>
    public void Start()
    {
        this.grabbables = new UnityScript.Lang.Array();
        this.vx = (this.vy = 0f);
        this.leftKeyDown = (this.rightKeyDown = (this.upKeyDown = (this.downKeyDown = (this.releaseNormalKeyDown = (this.releaseSpecialKeyDown = false)))));
        this.isEnabled = true;
    }

    public void Update()
    {
        if (this.isEnabled)
        {
            this.getInput();
        }
    }
    private void getInput()
    {
        this.upKeyDown = UnityEngine.Input.GetKey(this.upKey);
        this.downKeyDown = UnityEngine.Input.GetKey(this.downKey);
        this.leftKeyDown = UnityEngine.Input.GetKey(this.leftKey);
        this.rightKeyDown = UnityEngine.Input.GetKey(this.rightKey);
        // GetKeyDown is true only on the frame of the press, and several Update frames can pass
        // between physics steps. OR-ing keeps the press until FixedUpdate clears it, so a later
        // false does not overwrite it.
        this.releaseNormalKeyDown |= UnityEngine.Input.GetKeyDown(this.releaseNormalKey);
        this.releaseSpecialKeyDown |= UnityEngine.Input.GetKeyDown(this.releaseSpecialKey);
    }

    public void FixedUpdate()
    {
        if (this.isEnabled)
        {
            // Releases the first non-special held item; findNormalGrabbable gives null when there
            // is none, and the flag is cleared either way.
            if (this.releaseNormalKeyDown)
            {
                this.removeGrabbable(this.findNormalGrabbable(), true);
                this.releaseNormalKeyDown = false;
            }

            if (this.releaseSpecialKeyDown)
            {
                this.removeGrabbable(this.findSpecialGrabbable(), true);
                this.releaseSpecialKeyDown = false;
            }

            bool hasMovementInput = false;

            if (this.leftKeyDown)
            {
                this.vx -= this.accelerationX;

                // Pressing against the current motion subtracts deceleration on top of
                // acceleration, so reversing is quicker. With accelerationX 0.1, deceleration 0.05
                // and vx 0.3, one step gives 0.15.
                if (this.vx > 0)
                {
                    this.vx -= this.deceleration;
                }

                hasMovementInput = true;
            }

            if (this.rightKeyDown)
            {
                this.vx += this.accelerationX;

                if (this.vx < 0)
                {
                    this.vx += this.deceleration;
                }

                hasMovementInput = true;
            }

            if (this.upKeyDown)
            {
                this.vy += this.accelerationY;

                if (this.vy < 0)
                {
                    this.vy += this.deceleration;
                }

                hasMovementInput = true;
            }

            if (this.downKeyDown)
            {
                this.vy -= this.accelerationY;

                if (this.vy > 0)
                {
                    this.vy -= this.deceleration;
                }

                hasMovementInput = true;
            }

            // Speed and heading are taken here, before clamping and friction, and the drift step
            // below works from these earlier values.
            float theta;
            float mag = UnityEngine.Mathf.Abs(UnityEngine.Mathf.Sqrt(this.vx * this.vx + this.vy * this.vy));
            theta = UnityEngine.Mathf.Atan2(this.vy, this.vx);

            // Each axis is capped on its own, so maxSpeedX 0.5 turns vx -0.7 into -0.5. Diagonal
            // speed can therefore exceed either cap.
            if (UnityEngine.Mathf.Abs(this.vx) > this.maxSpeedX)
            {
                this.vx = this.maxSpeedX * UnityEngine.Mathf.Sign(this.vx);
            }

            if (UnityEngine.Mathf.Abs(this.vy) > this.maxSpeedY)
            {
                this.vy = this.maxSpeedY * UnityEngine.Mathf.Sign(this.vy);
            }

            // Friction on an axis with no key held moves the speed toward zero and snaps it to
            // zero below twice the deceleration. With deceleration 0.05, vx 0.12 becomes 0.07 and
            // then 0. Mathf.Sign(0) is 1, so a zero speed first steps to -0.05 and the snap
            // returns it to 0.
            if ((!this.leftKeyDown) && (!this.rightKeyDown))
            {
                this.vx -= this.deceleration * UnityEngine.Mathf.Sign(this.vx);

                if (UnityEngine.Mathf.Abs(this.vx) < this.deceleration * 2)
                {
                    this.vx = 0;
                }
            }

            if ((!this.upKeyDown) && (!this.downKeyDown))
            {
                this.vy -= this.deceleration * UnityEngine.Mathf.Sign(this.vy);

                if (UnityEngine.Mathf.Abs(this.vy) < this.deceleration * 2)
                {
                    this.vy = 0;
                }
            }

            // When no movement key is held, this overwrites both per-axis friction results: the
            // earlier speed loses one deceleration along the earlier heading. With vx 0.3, vy 0.4
            // and deceleration 0.05, mag is 0.5 and the result is vx 0.27, vy 0.36.
            if ((!hasMovementInput) && (mag > this.deceleration * 2))
            {
                mag -= this.deceleration;
                this.vx = mag * UnityEngine.Mathf.Cos(theta);
                this.vy = mag * UnityEngine.Mathf.Sin(theta);
            }

            // Velocity is applied as a raw offset once per FixedUpdate.
            this.transform.position = (this.transform.position + new Vector3(this.vx, this.vy));

            // orthographicSize times aspect is the camera's half-width, and half the sprite width
            // is subtracted from it. The limits are symmetric about the world origin, not the
            // camera position. Hitting an edge zeroes the velocity on that axis.
            if (this.transform.position.x > UnityEngine.Camera.main.orthographicSize * UnityEngine.Camera.main.aspect - ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).bounds.size.x / 2f)
            {
                this.transform.position = new Vector3(UnityEngine.Camera.main.orthographicSize * UnityEngine.Camera.main.aspect - ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).bounds.size.x / 2f, this.transform.position.y);
                this.vx = 0;
            }
            else if (this.transform.position.x < -UnityEngine.Camera.main.orthographicSize * UnityEngine.Camera.main.aspect + ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).bounds.size.x / 2f)
            {
                this.transform.position = new Vector3(-UnityEngine.Camera.main.orthographicSize * UnityEngine.Camera.main.aspect + ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).bounds.size.x / 2f, this.transform.position.y);
                this.vx = 0;
            }

            if (this.transform.position.y > UnityEngine.Camera.main.orthographicSize - ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).bounds.size.y / 2f)
            {
                this.transform.position = new Vector3(this.transform.position.x, UnityEngine.Camera.main.orthographicSize - ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).bounds.size.y / 2f);
                this.vy = 0;
            }
            else if (this.transform.position.y < -UnityEngine.Camera.main.orthographicSize + ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).bounds.size.y / 2f)
            {
                this.transform.position = new Vector3(this.transform.position.x, -UnityEngine.Camera.main.orthographicSize + ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).bounds.size.y / 2f);
                this.vy = 0;
            }

            // Each held item closes a quarter of the gap to its contact per step. Once the item,
            // offset by this step's velocity, lies within 0.2 units of the contact, it closes half
            // the gap instead.
            for (int i = 0; i < grabbables.length; i++)
            {
                Grabbable grabbable = this.getGrabbable(i);
                Transform contact = this.getGrabbableContact(i);

                if (Vector3.Distance(grabbable.transform.position + new Vector3(this.vx, this.vy), contact.position) < 0.2f)
                {
                    grabbable.transform.position = Vector3.Lerp(grabbable.transform.position, contact.position, 0.5f);
                }
                else
                {
                    grabbable.transform.position = Vector3.Lerp(grabbable.transform.position, contact.position, 0.25f);
                }
            }
        }
    }

    /// <summary>
    /// Unity calls this each physics step while another collider overlaps this trigger. A Grabbable
    /// is taken when a slot is open; otherwise a Collectible is handed this player, also only while
    /// a slot is open.
    /// </summary>
    public void OnTriggerStay2D(Collider2D collider)
    {
        if (isEnabled)
        {
            Grabbable grabbable = (Grabbable)collider.gameObject.GetComponent(typeof(Grabbable));

            if (grabbable != null)
            {
                if (this.canAddGrabbables())
                {
                    this.addGrabbable(grabbable, true);
                }
            }
            else
            {
                Collectible collectible = (Collectible)collider.gameObject.GetComponent(typeof(Collectible));

                if (collectible != null && this.canAddGrabbables())
                {
                    collectible.onGrabbed(this);
                }
            }
        }
    }

    /// <summary>
    /// enable and disable only toggle isEnabled, and they leave velocity and held items unchanged.
    /// </summary>
    public void enable()
    {
        this.isEnabled = true;
    }

    public void disable()
    {
        this.isEnabled = false;
    }

    private Transform getGrabbableContact(int index)
    {
        return this.grabbableContacts[index];
    }

    /// <summary>
    /// Returns the first held item in pickup order whose isSpecial is false, or null. Entries are
    /// coerced to Grabbable because the array is untyped.
    /// </summary>
    public Grabbable findNormalGrabbable()
    {
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(grabbables);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Grabbable))
                current = RuntimeServices.Coerce(current, typeof(Grabbable));
            Grabbable grabbable = (Grabbable)current;
            if (!grabbable.isSpecial)
            {
                return grabbable;
            }
        }

        return null;
    }

    /// <summary>
    /// Same scan as findNormalGrabbable, but it matches isSpecial true.
    /// </summary>
    public Grabbable findSpecialGrabbable()
    {
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(grabbables);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Grabbable))
                current = RuntimeServices.Coerce(current, typeof(Grabbable));
            Grabbable grabbable = (Grabbable)current;
            if (grabbable.isSpecial)
            {
                return grabbable;
            }
        }

        return null;
    }

    /// <summary>
    /// Linear search by runtime equality that returns -1 when the item is absent;
    /// removeGrabbable(int) rejects -1 through hasGrabbable(int).
    /// </summary>
    public int getGrabbableIndex(Grabbable grabbable)
    {
        int index = 0;

        while (index < grabbables.length)
        {
            if (RuntimeServices.EqualityOperator(grabbables[index], grabbable))
            {
                return index;
            }

            ++index;
        }

        return -1;
    }

    public Grabbable getGrabbable(int index)
    {
        return (grabbables[index] as Grabbable);
    }

    public bool canAddGrabbables()
    {
        return this.getOpenGrabbableSlots() > 0;
    }

    /// <summary>
    /// Negative if maxGrabbables is set below the current count; canAddGrabbables then reports
    /// false.
    /// </summary>
    public int getOpenGrabbableSlots()
    {
        return this.maxGrabbables - grabbables.length;
    }

    public bool hasGrabbable(Grabbable grabbable)
    {
        int index = 0;
        while (index < grabbables.length)
        {
            if (RuntimeServices.EqualityOperator(grabbables[index], grabbable))
            {
                return true;
            }
            ++index;
        }

        return false;
    }

    public bool hasGrabbable(int index)
    {
        return index >= 0 && index < grabbables.length;
    }

    public int getGrabbableCount()
    {
        return grabbables.length;
    }

    /// <summary>
    /// Appends at the end, so the new item takes the next contact index. Its collider is disabled,
    /// and a disabled collider raises no trigger callbacks while the item is held. With
    /// notifyGrabbable false, onGrabbed is skipped. When the list is full, nothing changes and the
    /// method returns false.
    /// </summary>
    public bool addGrabbable(Grabbable grabbable, bool notifyGrabbable)
    {
        if (this.canAddGrabbables())
        {
            grabbables.push(grabbable);

            ((Collider2D)grabbable.gameObject.GetComponent(typeof(Collider2D))).enabled = false;

            if (notifyGrabbable)
            {
                grabbable.onGrabbed(this);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Splicing shifts every later item down one index, so those items start moving toward the
    /// previous contact. Only special items get their collider back; normal ones stay disabled
    /// after release.
    /// </summary>
    public bool removeGrabbable(int index, bool notifyGrabbable)
    {
        if (this.hasGrabbable(index))
        {
            Grabbable grabbable = (grabbables[index] as Grabbable);

            grabbables.splice(index, 1);

            if (grabbable.isSpecial)
            {
                ((Collider2D)grabbable.gameObject.GetComponent(typeof(Collider2D))).enabled = true;
            }

            if (notifyGrabbable)
            {
                grabbable.onReleased(this);
            }

            return true;
        }

        return false;
    }

    public bool removeGrabbable(Grabbable grabbable, bool notifyGrabbable)
    {
        return this.removeGrabbable(this.getGrabbableIndex(grabbable), notifyGrabbable);
    }

    public int removeRandomGrabbables(int amount, bool notifyGrabbables)
    {
        return this.removeRandomGrabbables(amount, notifyGrabbables, null);
    }

    /// <summary>
    /// Removes up to amount randomly chosen items whose runtime type differs from excludeGrabbable
    /// and returns how many it removed. A null exclusion matches no item. The loop stops early when
    /// the list is empty or holds only the excluded type, so amount 3 with two eligible items
    /// removes 2.
    /// </summary>
    public int removeRandomGrabbables(int amount, bool notifyGrabbables, Type excludeGrabbable)
    {
        int countRemoved = 0;

        for (int numToRemove = amount; numToRemove > 0; numToRemove--)
        {
            bool onlyExcludedGrabbablesLeft = true;
            int i;
            for (i = 0; i < grabbables.length; i++)
            {
                if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetTypeOf(grabbables[i]), excludeGrabbable))
                {
                    onlyExcludedGrabbablesLeft = false;
                    break;
                }
            }

            if (grabbables.length == 0 || onlyExcludedGrabbablesLeft)
            {
                break;
            }

            Grabbable grabbable = null;
            // Draws random indices until a non-excluded item comes up; the scan above has already
            // shown that one exists.
            while (true)
            {
                grabbable = (grabbables[Mathf.FloorToInt(UnityEngine.Random.Range(0f, grabbables.length))] as Grabbable);

                if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetTypeOf(grabbable), excludeGrabbable))
                {
                    break;
                }
            }

            this.removeGrabbable(grabbable, notifyGrabbables);

            countRemoved++;
        }

        return countRemoved;
    }

    public void Main()
    {
    }
}
