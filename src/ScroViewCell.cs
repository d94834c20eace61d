/*
 * One stage button in the stage-select list. IsOpen enables the button and sets its label to black
 * or gray, and PassId writes the stage number into the label. A click plays the button sound, then
 * asks gameControl to start that stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScroViewCell : MonoBehaviour {

    [SerializeField]
    Button btn;

    [SerializeField]
    Text text;

    private bool isOpen;
    public Game gameControl;

    private int passId;

    public bool IsOpen
    {
        get
        {
            return isOpen ;
        }
        set
        {
            isOpen = value;
            btn.interactable = isOpen;
            if (isOpen)
            {
                 text.color = Color.black ;
            }
            else
            {
                text.color = Color.gray;
            }
        }
    }
    public int PassId
    {
        get
        {
            return passId;
        }
        set
        {
            passId = value;

            text.text = passId.ToString();
        }
    }

    public void cellTouchEvent()
    {
        MusicManager.Instance.PlayMusic(SoundType.SoundType_btn);

        gameControl.PlayPass(PassId);
    }


}
