// Stand-in for the EZ GUI controls (a commercial Unity plug-in, not available here): text, buttons,
// toggles, radio buttons and the scroll list, with the state the game's scripts set and read.
// Tap() is what a finger does; the host reaches it through SendMessage.
using UnityEngine;

public interface IUIObject { }

public delegate void EZValueChangedDelegate(IUIObject obj);

public class SpriteText : MonoBehaviour
{
    public string text = "";

    public string Text { get { return text; } set { text = value; } }
}

public class UIButton : MonoBehaviour, IUIObject
{
    public enum CONTROL_STATE { NORMAL, DISABLED }

    public CONTROL_STATE controlState;

    public void SetControlState(CONTROL_STATE s)
    {
        controlState = s;
    }
}

public class UIListItem : UIButton
{
    public object data;

    public object Data { get { return data; } set { data = value; } }

    public void Tap()
    {
        if (controlState == CONTROL_STATE.DISABLED)
            return;
        for (Transform t = transform.parent; t != null; t = t.parent)
        {
            UIScrollList list = t.GetComponent<UIScrollList>();
            if (list)
            {
                list.SelectedItem = this;
                return;
            }
        }
    }
}

public class UIScrollList : MonoBehaviour
{
    public GameObject[] sceneItems;

    public UIListItem SelectedItem;

    public void SetSelectedItem(int index)
    {
        SelectedItem = sceneItems[index].GetComponent<UIListItem>();
    }
}

public class UIStateToggleBtn : MonoBehaviour, IUIObject
{
    public string state = "";
    public string text = "";
    EZValueChangedDelegate changed;

    public string StateName { get { return state; } }

    public string Text { get { return text; } set { text = value; } }

    public void SetToggleState(string stateName)
    {
        state = stateName;
    }

    public void SetValueChangedDelegate(EZValueChangedDelegate del)
    {
        changed = del;
    }

    public void Tap(string stateName)
    {
        state = stateName;
        if (changed != null)
            changed(this);
    }
}

public class UIRadioBtn : MonoBehaviour, IUIObject
{
    public object data;
    public bool value;
    EZValueChangedDelegate changed;

    public bool Value
    {
        get { return value; }
        set
        {
            this.value = value;
            if (value && transform.parent != null)
                foreach (Transform sibling in transform.parent.children)
                {
                    UIRadioBtn other = sibling.GetComponent<UIRadioBtn>();
                    if (other && other != this)
                        other.value = false;
                }
        }
    }

    public void SetValueChangedDelegate(EZValueChangedDelegate del)
    {
        changed = del;
    }

    public void Tap()
    {
        Value = true;
        if (changed != null)
            changed(this);
    }
}
