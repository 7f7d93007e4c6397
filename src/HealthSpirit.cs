/*
 * Animates one orb sprite by looping eight idle frames at a fixed rate, and recolors the orb and
 * its two glow renderers when its holder asks. On Pop it plays an eight-frame pop sequence
 * instead, then tells its HealthSpirits holder to drop it and destroys itself.
 */
using UnityEngine;

public class HealthSpirit : MonoBehaviour {
	protected SpriteRenderer sprite;
	public Sprite[] spriteFrames;
	public Sprite[] spritePopFrames;
	protected int frame = 0;
	protected float counter = 0;
	protected bool healthOrb = false;
	protected bool redOrb = false;
	protected bool blueOrb = false;
	protected bool popping = false;
	protected float pixelsWidth = 16;
	protected float pixelsHeight = 16;
	protected float frameRate = 0.045f;
	public SpriteRenderer glow;
	public SpriteRenderer glowCentre;
	
	public Color heroColor = Color.black;
	public Color heroGlowColor = Color.black;
	public Color damageColor = Color.black;
	public Color regenColor = Color.black;
	
	public int spiritIndex = -1;
	public int totalSpirits = 5;
	
	void Awake () {
		sprite = GetComponent<SpriteRenderer>();
	}
	
	void Start () {
		// A random starting frame and a partial counter put each orb out of step with its
		// siblings, so a row of orbs doesn't animate in unison.
		frame = Random.Range(0,8);
		counter = Random.value * frameRate;
	}
	
	public HealthSpirits spriteHolder;
	
	/// <summary>
	/// Resets the world rotation every frame, cancelling the rotation the orb inherits from its
	/// rotating parent holder so the sprite stays upright.
	/// </summary>
	void LateUpdate () {
		transform.rotation = Quaternion.identity;
	}
	
	void Update () {
		float dt = Time.deltaTime;
		counter += dt;
		// Subtracting frameRate instead of zeroing keeps the leftover time. Only one frame can
		// advance per Update, so a long hitch slows the animation rather than skipping frames.
		if( counter > frameRate ){
			counter -= frameRate;
			frame ++;
			ChangeFrame();
		}
	}
	
	public void SetToHealth(){
		sprite.color = heroColor;
		glow.color = heroColor;
		glowCentre.color = heroGlowColor;
	}
	
	public void SetToDamage(){
		sprite.color = damageColor;
		glow.color = damageColor;
		glowCentre.color = new Color( 1,0.3f,0.2f,1 );
	}
	
	public void SetToRegen(){
		sprite.color = regenColor;
		glow.color = regenColor;
		glowCentre.color = new Color( 0.2f,0.9f,1,1 );
	}
	
	/// <summary>
	/// The frame count restarts at 0 so the pop sequence plays from its first image. Update keeps
	/// advancing frame, and ChangeFrame ends the orb once frame reaches 8.
	/// </summary>
	public void Pop(){
		popping = true;
		frame = 0;
		sprite.color = Color.red;
		ChangeFrame();
	}
	
	/// <summary>
	/// Idle frames wrap with frame%8, so spriteFrames needs at least eight entries. Pop frames 0 to
	/// 7 index spritePopFrames directly, and the ninth step removes the orb from its holder before
	/// destroying the GameObject.
	/// </summary>
	protected void ChangeFrame(){
		if( !popping ){
			sprite.sprite = spriteFrames[frame%8];
		}else{
			if( frame < 8 ) {
				sprite.sprite = spritePopFrames[frame];
			}else{
				spriteHolder.RemoveSpirit(this);
				Destroy(gameObject);
			}
		}
	}
}
