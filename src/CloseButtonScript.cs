/*
 * Lets Escape trigger a button as well as taps. KeyPressed is static, so while Escape is held only
 * the first instance to update fires, and only once.
 */
using UnityEngine;

public class CloseButtonScript : Button
{
    public bool SendBackCallback;
    static bool KeyPressed;

    void Update()
    {
        base.Update();
        if (Input.GetKey(KeyCode.Escape))
        {
            if (KeyPressed)
                return;
            KeyPressed = true;
            if (!SendBackCallback)
                Callback();
            else
                GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<ButtonsHandlerScript>().ButtonHandler(Dialog, ButtonName.Back);
        }
        else
            KeyPressed = false;
    }
}
