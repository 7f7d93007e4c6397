/*
 * Runs the join screen. Each unassigned control scheme that presses Attack takes the next of four
 * player slots: it shows that slot's player object, hides its join text and records the scheme in
 * HeroController.heroControlSchemes. With two or more players joined, Start on any scheme begins
 * the game, and Escape loads the title screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class JoinController : SingletonBehaviour<JoinController>
{
    [SerializeField] private GameObject[] _playerObjects;
    [SerializeField] private GameObject[] _joinTexts;


    private int _playersJoined;
    /// <summary>
    /// Starts with every ControlScheme value. A scheme leaves the list once it joins, so it can't
    /// claim a second slot.
    /// </summary>
    private List<ControlScheme> _unassignedControlSchemes = new List<ControlScheme>( (ControlScheme[]) System.Enum.GetValues( typeof( ControlScheme ) ) );


    private void Start()
    {
        // Makes time run at normal speed on this screen, whatever timeScale was before.
        Time.timeScale = 1;
    }

    private void Update()
    {
        for( int i = 0; i < _unassignedControlSchemes.Count; i++ )
        {
            if( InputWrapper.GetButtonDown( InputButton.Attack, _unassignedControlSchemes[i] ) )
            {
                // Slots fill in join order, so _playerObjects and _joinTexts each need at least
                // four entries. Any Attack press after the fourth join is ignored.
                if( _playersJoined < 4 )
                {
                    _playerObjects[_playersJoined].gameObject.SetActive( true );
                    _joinTexts[_playersJoined].gameObject.SetActive( false );
                    HeroController.heroControlSchemes[_playersJoined] = _unassignedControlSchemes[i];
                    _playersJoined++;

                    _unassignedControlSchemes.RemoveAt( i );
                    // RemoveAt shifts the next scheme into index i, so stepping back keeps that
                    // scheme from being skipped this frame.
                    i--;
                }
            }
        }


        if( _playersJoined > 1 )
        {
            // The schemeless overload checks every scheme, whether joined or not.
            if( InputWrapper.GetButtonDown( InputButton.Start ) )
            {
                GameController.StartGame( _playersJoined );
            }
        }

        // Return to menu
        if( Input.GetKeyDown( KeyCode.Escape ) )
            SceneManager.LoadScene( "Title Screen" );
    }
}
