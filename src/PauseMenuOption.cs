/*
 * One selectable pause-menu entry. It tints its Text component with _selectedColour while selected
 * and restores its starting color when deselected. On Accept it performs the action chosen by its
 * PauseOption value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenuOption : MonoBehaviour
{
    public PauseOption Option { get { return _option; } }


    [SerializeField] private PauseOption _option;
    [SerializeField] private Color _selectedColour;


    private Text _text;
    private Color _unselectedColour;


    private void Awake()
    {
        _text = GetComponent<Text>();
        // The color the Text has at load is kept as the unselected color, so deselecting restores
        // it. A Text component on the same object is required.
        _unselectedColour = _text.color;
    }

    public void Accept()
    {
        // Resume unpauses, Quit exits the application and NewGame loads the join screen. Any other
        // PauseOption value does nothing.
        switch( _option )
        {
            case PauseOption.Resume:
                GameController.UnPause();
                break;
            case PauseOption.Quit:
                Application.Quit();
                break;
            case PauseOption.NewGame:
                SceneManager.LoadScene( "Join Screen" );
                break;
        }
    }

    public void OnSelected()
    {
        _text.color = _selectedColour;
    }

    public void OnDeselected()
    {
        _text.color = _unselectedColour;
    }
}
