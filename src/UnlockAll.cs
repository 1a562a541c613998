/*
 * Keypad screen for entering an unlock code. The digit handlers append to a label and Delete
 * removes the last character. OK compares the trimmed text with Locks.passwordData, calls
 * Locks.UnlockAll on a match, and then returns to MainMenu.
 */
using UnityEngine;

[System.Serializable]
public class UnlockAll : MonoBehaviour
{
    public UILabel input;

    public UnlockAll()
    {
    }

    public virtual void Awake()
    {
    }

    public virtual void One()
    {
        addText("1");
    }

    public virtual void Two()
    {
        addText("2");
    }

    public virtual void Three()
    {
        addText("3");
    }

    public virtual void Four()
    {
        addText("4");
    }

    public virtual void Five()
    {
        addText("5");
    }

    public virtual void Six()
    {
        addText("6");
    }

    public virtual void Seven()
    {
        addText("7");
    }

    public virtual void Eight()
    {
        addText("8");
    }

    public virtual void Nine()
    {
        addText("9");
    }

    public virtual void Zero()
    {
        addText("0");
    }

    public virtual void addText(string text)
    {
        // Caps the entry at 22 characters: at 21 characters one more digit is appended, and at 22
        // any further input is ignored.
        if (((input.text.Length < 22)))
        {
        input.text = (input.text + text);
        }
    }

    public virtual void Delete()
    {
        if (((input.text.Length > 0)))
        {
        input.text = input.text.Substring(0,(input.text.Length - 1));
        }
    }

    public virtual void OK()
    {
        // A null stored password never matches, and MainMenu loads whether or not the code was
        // right.
        if (((Locks.passwordData != null) && Locks.passwordData.Equals(input.text.Trim())))
        {
        Locks.UnlockAll();
        }
        Application.LoadLevel("MainMenu");
    }

    public virtual void Cancel()
    {
        Application.LoadLevel("MainMenu");
    }

    public virtual void Main()
    {
    }
}
