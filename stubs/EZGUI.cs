/*
 * Stand-in for the EZ GUI widgets the game uses: SpriteText, PackedSprite, UIButton,
 * UIStateToggleBtn and UIManager. Nothing is drawn; a press from the host calls the button's
 * method by name unless the control is disabled or input is locked.
 */
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public string text = "";
    public bool hidden;

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    public float totalWidth
    {
        get { return text.Length * 0.5f; }
    }

    public void Hide(bool hide)
    {
        hidden = hide;
    }
}

public class PackedSprite : MonoBehaviour
{
    public float width = 1;
    public float height = 1;
    public string playingAnim = "";

    public void PlayAnim(string anim)
    {
        playingAnim = anim;
    }
}

public class UIButton : MonoBehaviour
{
    public bool controlIsEnabled = true;
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public float width = 2;
    public float height = 1;

    public void SetSize(float w, float h)
    {
        width = w;
        height = h;
    }

    // For the host: returns false when the press was refused.
    public bool Press()
    {
        if (!controlIsEnabled || (UIManager.instance && UIManager.instance.inputLocked))
        {
            return false;
        }
        Pressed();
        if (scriptWithMethodToInvoke)
        {
            Engine.Call(scriptWithMethodToInvoke, methodToInvoke);
        }
        return true;
    }

    protected virtual void Pressed()
    {
    }
}

public class UIStateToggleBtn : UIButton
{
    public int StateNum;

    public void ToggleState()
    {
        StateNum = (StateNum + 1) % 2;
    }

    protected override void Pressed()
    {
        ToggleState();
    }
}

public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    public bool inputLocked;

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }

    public void LockInput()
    {
        inputLocked = true;
    }

    public void UnlockInput()
    {
        inputLocked = false;
    }
}
