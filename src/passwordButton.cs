using UnityEngine;

public class passwordButton : MonoBehaviour
{
    public TextMesh Password;
    string temppasswword;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnNumberPressed()
    {
        // The button's object name is appended as the digit, and entry stops at four characters.
        if (Password.text.Length < 4)
            Password.text += name;
    }
}
