/*
 * Drives the pause overlay. Show selects the Resume option, activates the menu and runs two
 * coroutines. One grows a black strip's vertical scale over 0.08 seconds and then enables input,
 * and the other reveals random splatter images. Update moves the selection left or right among the
 * child PauseMenuOption components, accepts the selected one, or unpauses on Pause. Hide blocks
 * input at once and plays the strip animation in reverse before deactivating the object.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour
{
    [SerializeField] private Transform _blackStripTransform;

    private PauseMenuOption[] _options;
    private PauseMenuOption _selectedOption;

    /// <summary>
    /// This flag is false until ShowRoutine finishes, and it turns false again the moment Hide is
    /// called, so no input is taken while the strip animates.
    /// </summary>
    bool _allowInput;
    public UnityEngine.UI.Image splatter1;
    public UnityEngine.UI.Image splatter2;
    public UnityEngine.UI.Image splatter3;
    public UnityEngine.UI.Image splatter4;
    public UnityEngine.UI.Image splatter5;
    public UnityEngine.UI.Image splatter6;
    public UnityEngine.UI.Image splatter7;
    public UnityEngine.UI.Image splatter8;

    private void Awake()
    {
        // Options are gathered in hierarchy order, which sets the left-to-right order that Update
        // navigates.
        _options = GetComponentsInChildren<PauseMenuOption>();
        // The strip starts collapsed so that ShowRoutine grows it from nothing.
        _blackStripTransform.localScale = Vector3.zero;
    }

    private void Start()
    {
        // Start runs after Awake has cached the options. Deactivating the object here hides the
        // menu until Show re-enables it.
        gameObject.SetActive( false );
        splatter1.gameObject.SetActive( false );
        splatter2.gameObject.SetActive( false );
        splatter3.gameObject.SetActive( false );
        splatter4.gameObject.SetActive( false );
        splatter5.gameObject.SetActive( false );
        splatter6.gameObject.SetActive( false );
        splatter7.gameObject.SetActive( false );
        splatter8.gameObject.SetActive( false );
    }

    /// <summary>
    /// The previous option is reset to its unselected color before the new one is highlighted. The
    /// option passed in must not be null.
    /// </summary>
    private void SelectOption( PauseMenuOption option )
    {
        if( _selectedOption != null )
        {
            _selectedOption.OnDeselected();
        }

        _selectedOption = option;
        _selectedOption.OnSelected();
    }

    private void Update()
    {
        if( _allowInput )
        {
            // selectedIndex stays -1 when nothing is selected or the selected option isn't in
            // _options. Left and Right are then ignored.
            int selectedIndex = -1;
            for( int i = 0; i < _options.Length; i++ )
            {
                if( _selectedOption == _options[i] )
                {
                    selectedIndex = i;
                    break;
                }
            }

            // Only the first matching branch runs, so within a frame Accept takes priority over
            // Pause, and Pause over Left and Right.
            if( InputWrapper.GetButtonDown( InputButton.Accept ) && _selectedOption != null )
            {
                _selectedOption.Accept();
            }
            else if( InputWrapper.GetButtonDown( InputButton.Pause ) )
            {
                GameController.UnPause();
            }
            else if( InputWrapper.GetButtonDown( InputButton.Left ) && selectedIndex != -1 )
            {
                // Clamping stops at the ends with no wrap. Pressing Left at index 0 reselects
                // option 0, which deselects and then selects it again, so it stays highlighted.
                SelectOption( _options[Mathf.Clamp( selectedIndex - 1, 0, _options.Length - 1 )] );
            }
            else if( InputWrapper.GetButtonDown( InputButton.Right ) && selectedIndex != -1 )
            {
                SelectOption( _options[Mathf.Clamp( selectedIndex + 1, 0, _options.Length - 1 )] );
            }
        }
    }

    public void Show()
    {
        // Stops any running HideRoutine so it can't deactivate the menu partway through this show.
        StopAllCoroutines();
        for( int i = 0; i < _options.Length; i++ )
        {
            // Each show resets the selection to the Resume option. If several options carry
            // Resume, the last one found is selected.
            if( _options[i].Option == PauseOption.Resume )
            {
                SelectOption( _options[i] );
            }
        }

        // The object must be active before StartCoroutine is called, since Unity can't start
        // coroutines on an inactive GameObject.
        gameObject.SetActive( true );
        StartCoroutine( ShowRoutine() );
        StartCoroutine( ShowSplatter() );
    }

    public void Hide()
    {
        // Input is cut immediately, before the strip finishes shrinking.
        _allowInput = false;
        StartCoroutine( HideRoutine() );
    }


    private IEnumerator HideRoutine()
    {
        // The splatters vanish at once while the strip shrinks.
        splatter1.gameObject.SetActive( false );
        splatter2.gameObject.SetActive( false );
        splatter3.gameObject.SetActive( false );
        splatter4.gameObject.SetActive( false );
        splatter5.gameObject.SetActive( false );
        splatter6.gameObject.SetActive( false );
        splatter7.gameObject.SetActive( false );
        splatter8.gameObject.SetActive( false );


        Duration duration = new Duration( 0.08f, true );
        while( !duration.HasElapsed )
        {
            // The Y scale falls from 1 toward 0 as ProportionRemaining drops over the 0.08
            // seconds.
            _blackStripTransform.localScale = new Vector3( 1, duration.ProportionRemaining, 1 );
            yield return null;
        }

        // The loop can end before the scale reaches exactly zero, so it is set outright before the
        // object is deactivated.
        _blackStripTransform.localScale = Vector3.zero;
        gameObject.SetActive( false );
    }

    private IEnumerator ShowSplatter()
    {
        // Realtime waits count unscaled time, so a zero Time.timeScale doesn't stall the reveal.
        yield return new WaitForSecondsRealtime( 0.06f );

        // Each splatter shows independently when Random.value exceeds 0.66, which is about a 34
        // percent chance. They come in a first wave of three and, 0.033 seconds later, a second
        // wave of five.
        if( Random.value > 0.66f )
            splatter1.gameObject.SetActive( true );
        if( Random.value > 0.66f )
            splatter2.gameObject.SetActive( true );
        if( Random.value > 0.66f )
            splatter3.gameObject.SetActive( true );

        yield return new WaitForSecondsRealtime( 0.033f );

        if( Random.value > 0.66f )
            splatter4.gameObject.SetActive( true );
        if( Random.value > 0.66f )
            splatter5.gameObject.SetActive( true );
        if( Random.value > 0.66f )
            splatter6.gameObject.SetActive( true );
        if( Random.value > 0.66f )
            splatter7.gameObject.SetActive( true );
        if( Random.value > 0.66f )
            splatter8.gameObject.SetActive( true );
    }

    private IEnumerator ShowRoutine()
    {
        Duration duration = new Duration( 0.08f, true );
        while( !duration.HasElapsed )
        {
            _blackStripTransform.localScale = new Vector3( 1, duration.ProportionElapsed, 1 );
            yield return null;
        }

        // The scale snaps to full size in case the last frame stopped short of 1, and only then is
        // input allowed.
        _blackStripTransform.localScale = Vector3.one;
        _allowInput = true;
    }
}
