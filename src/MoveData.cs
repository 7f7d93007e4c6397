/*
 * Holds one move as an ordered list of AnimationFrame objects, plus move-wide flags. It shows one
 * frame at a time by switching frame GameObjects on and off. Because of ExecuteInEditMode, Start
 * also runs in the editor, where it hides every frame and shows the first so the move can be
 * previewed. At play time, CharacterAnimatorMoveData calls HideFrames once and then
 * SetAnimationFrame for each frame it plays.
 */
using UnityEngine;

[ ExecuteInEditMode ]
public class MoveData : MonoBehaviour 
{
	public bool canBeInterrupted = true;
	public AnimationFrame[] animationFrames;

	[ HideInInspector ]
	public AnimationFrame currentFrame;

	[ HideInInspector ]
	public AnimationFrame nextFrame;

	protected float frameRate = 0.0334f;
	
	[ Space ]
	protected int loops = 1;
	
	public bool loop = false;
	public int testingLoops = 1;
	public bool canHitMultipleTimes = false;
	public bool canMove = true;
	public int minReleaseFrame = 0;

	protected float raiseSpritesBy = 16;

	public Vector2 testInitialVelocity = Vector2.zero;

	[ Space ]
	[ Header( "Test Animation In Editor" ) ]
	public bool testAnimation = false;
	public bool setTestFramesLayout = false;
	protected bool animating = false;
	protected bool movingCharacter = false;
	protected int frame;
	protected float frameCounter;

	protected float originalPositionX;
	protected float originalPositionY;
	protected float testingPositionX;
	protected float testingPositionY;
	protected float testingPositionXI;
	protected float testingPositionYI;
	protected double lastTime;

	protected bool hasAssignedEditorUpdate = false;

	public bool testAtQuarterSpeed = false;
	public bool testAnimationHoldOnLastFrame = false;

	private void Awake()
	{

	}

	private void Start()
	{
		hasAssignedEditorUpdate = false;
		if ( !Application.isPlaying )
		{
			loops = testingLoops;
			originalPositionX = 0;
			originalPositionY = 0;
			HideFrames();
			SetAnimationFrame( 0 );
		}
	}

	private void OnDrawGizmos()
	{
		if ( !Application.isPlaying )
		{
		}
	}

	private void EditorUpdate()
	{
	}

	private void Update()
	{
	}

	public void SetAnimationFrame( int frame )
	{
		for ( int i = 0; i < animationFrames.Length; i++ )
		{
			animationFrames[ i ].gameObject.SetActive( false );
		}
		// The parameter hides the field of the same name and must be a valid index.
		currentFrame = animationFrames[ frame ];

		// nextFrame is null on the last frame.
		if ( frame < animationFrames.Length - 1 )
		{
			nextFrame = animationFrames[ frame + 1 ];
		}
		else
		{
			nextFrame = null;
		}

		// Accumulates the forces of every frame shown into the testing velocity.
		testingPositionXI += animationFrames[ frame ].xForce;
		testingPositionYI += animationFrames[ frame ].yForce;

		// Each shown frame sits raiseSpritesBy units above the move's origin, 16 by default.
		currentFrame.transform.localPosition = new Vector3( 0, raiseSpritesBy, 0 );
		frameRate = currentFrame.frameRate;
		currentFrame.gameObject.SetActive( true );
	}

	public void HideFrames()
	{
		for ( int i = 0; i < animationFrames.Length; i++ )
		{
			animationFrames[ i ].gameObject.SetActive( false );
		}
	}
}
