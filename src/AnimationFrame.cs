/*
 * Holds the data for one animation frame (timing, forces, speed multipliers, the sprite-sheet cell
 * and named child hit boxes) on its own GameObject. Awake collects the child BoxColliders by name
 * and, in play mode, hides the frame until Activate is called; Activate and Deactivate then show
 * and hide it. In the editor, Update moves the sprite to the chosen cell whenever collumn or row
 * changes.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class AnimationFrame : MonoBehaviour {

    public float frameRate = 0.0334f;
	
	public bool canCancel = true;
	public float gravityM = 1;
	public int collumn, row;
	public float zOffset = 0;
	public float xForce = 0;
    public float clampXForce = -1;
	public float yForce = 0;
	public bool additiveForce = false;
    public bool triggerJustAboveGround = false;
    public float justAboveGroundHeight = 23.0f;
    public float maxYIToTrigger = 50000.0f;
    public float xSpeedM = 1.0f;
    public float ySpeedM = 1.0f;
	public string callMethodAtStart = string.Empty;
	public string callMethodAtEnd = string.Empty;
	
	protected BoxCollider damageBox;
	protected BoxCollider defenceBox;
    protected BoxCollider preparedBox;
    protected BoxCollider honourBox;
	[HideInInspector]
	public BoxCollider hurtBox;
	protected BoxCollider crouchingHurtBox;
	protected SpriteSM sprite;
	
	[HideInInspector]
	public Character character;
	
	protected bool hasActivated;
    protected int lastCollumn = -1;
    protected int lastRow = -1;
	
	// Use this for initialization
	protected void Awake () {
		
		// Children are matched by exact GameObject name; if several share a name the last one
		// found is kept, and names with no match leave their field null.
		BoxCollider[] collider = gameObject.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider childBoxCollider in collider) {
			if(childBoxCollider.gameObject.name == "DamageBox") {
				damageBox = childBoxCollider;
			}
			if(childBoxCollider.gameObject.name == "DefenceBox") {
				defenceBox = childBoxCollider;
			}
            if(childBoxCollider.gameObject.name == "HonourBox") {
                honourBox = childBoxCollider;
            }
			if(childBoxCollider.gameObject.name == "HurtBox") {
				hurtBox = childBoxCollider;
			}
            if(childBoxCollider.gameObject.name == "PreparedBox") {
                preparedBox = childBoxCollider;
            }
            if(childBoxCollider.gameObject.name == "CrouchingHurtBox") {
                crouchingHurtBox = childBoxCollider;
            }
		}

		sprite = gameObject.GetComponent<SpriteSM>();

		// hasActivated lets an Activate that runs before Awake (which Awake may trigger by
		// enabling the object) keep the frame visible instead of hiding it again.
		if(!hasActivated && Application.isPlaying)
			gameObject.SetActive(false);
	}
	
    protected void Update() {
        if(!Application.isPlaying) {
            // lastCollumn and lastRow start at -1, so the first edit-mode Update always applies
            // the cell.
            if(lastCollumn != collumn || lastRow != row) {
                lastCollumn = collumn;
                lastRow = row;
                if(sprite != null) {
                    // With pixelDimensions (32, 32), collumn 2 and row 0, this gives (64, 32); row
                    // is offset by one so that y reaches the top edge of the cell.
                    sprite.SetLowerLeftPixel(new Vector2(sprite.pixelDimensions.x * collumn, sprite.pixelDimensions.y * (1 + row)));
                }
            }
        }
    }
	
	public virtual void Activate() {
		hasActivated = true;
		
		gameObject.SetActive(true);
	}

	public virtual void Deactivate() {
		gameObject.SetActive(false);
	}

	public virtual void SetCharacter(Character character) {
		this.character = character;
	}
	
	/// <summary>
	/// The base frame deals no damage: it ignores both arguments and returns false.
	/// </summary>
	public virtual bool SendDamage(float chargeM, bool startOfFrame) {
        return false;
	}
}
