/*
 * Turns a tap on the object's own 2D collider into a delayed button press. CheckPress runs from
 * Update each frame, spots the tap, plays a sound and the Push animation, and shrinks the object.
 * After about 0.3 seconds it restores the size and calls Callback, which hands Dialog and Name to
 * the tagged ButtonsHandlerScript. Init also switches the localization language to the system one
 * and subscribes so the Label text is reloaded from StringKey on every language change.
 */
using UnityEngine;
using SmartLocalization;

public class Button : MonoBehaviour
{
    public DialogType Dialog;
    public ButtonName Name;
    public GameObject Label;
    public string StringKey;
    public string Append = string.Empty;

    public BoxCollider2D ChildButton;
    public bool ChildButtonTouch;
    float DefaultScale;
    public Vector3 ChildPosition;
    public Vector3 ChildSize;

    public Camera CurrentCamera;
    float DelayTime;
    bool Play;

    public bool DontScale;
    Vector3 Scale;

    /// <summary>
    /// Shared by every button: set on a tap and cleared when any Callback runs, so other code can
    /// tell a press is pending.
    /// </summary>
    public static bool ButtonPressed;

    void Awake()
    {
        Init();
        DelayTime = 0f;
        Play = false;
    }

    private void OnChangeLanguage(LanguageManager thislanguagemanager)
    {
        // Passing appending false keeps the current Append suffix while the key's text is reloaded
        // in the new language.
        ChangeText(StringKey, string.Empty);
    }

    void OnDestroy()
    {
        // Unsubscribes only when a manager instance exists.
        if (LanguageManager.HasInstance)
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
    }

	public void Update()
    {
        CheckPress();
    }

    public void CheckPress()
    {
        // A positive DelayTime means a press is pending, and it grows by frame time until it
        // reaches 0.3 seconds. At 60 fps it starts near 0.017 and crosses 0.3 after about 17 more
        // frames.
        if (DelayTime > 0f)
		{
            DelayTime += Time.deltaTime;
			if (DelayTime >= 0.3f)
			{
                // Scale holds the size saved at the first tap, so the press shrink is undone before the
                // handler runs.
                if (!DontScale)
                    transform.localScale = Scale;
                Callback();
                DelayTime = 0f;
                StickScript.RestoreDefault();
			}
		}

        // Without a 2D collider the object cannot be tapped, but a countdown already running above
        // still finishes.
        if (!collider2D)
            return;
        if (Input.GetMouseButtonDown(0))
        {
            // Every collider under the tap point is checked, so the button fires even when other
            // colliders overlap it.
            Vector3 point = CurrentCamera.ScreenToWorldPoint(Input.mousePosition);
            Collider2D[] Colliders = Physics2D.OverlapPointAll(point);
            foreach (Collider2D c in Colliders)
                if (collider2D == c)
                {
                    ButtonPressed = true;
                    GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundKeys.ButtonTap);
                    // A second tap within the delay keeps the size saved by the first, not the shrunk one.
                    if (DelayTime <= 0f)
                        Scale = transform.localScale;
                    if (!DontScale)
                    {
                        // Shrinks width and height to 90% of the saved size and keeps depth; a
                        // saved scale of (2, 2, 1) becomes (1.8, 1.8, 1).
                        Vector3 NewScale = new Vector3(Scale.x * 0.9f, Scale.y * 0.9f, Scale.z);
                        transform.localScale = NewScale;
                    }
                    // Starting from the frame time makes DelayTime positive, which arms the
                    // countdown above; a repeat tap restarts it.
                    DelayTime = Time.deltaTime;

                    // Play is cleared on any frame without a new press and by CompleteAnimation,
                    // so Push is requested at most once per press frame.
                    if (!Play)
                    {
                        if (GetComponent<Animator>() != null)
                            GetComponent<Animator>().Play("Push");
                        Play = true;
                    }
                }
        }
        else
            Play = false;
    }

    public virtual void Callback()
    {
        ButtonPressed = false;
        GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<ButtonsHandlerScript>().ButtonHandler(Dialog, Name);
    }

    protected virtual void Init()
    {
        if (CurrentCamera == null)
            CurrentCamera = Camera.main;
        DefaultScale = transform.localScale.x;

        LanguageManager languageManager = LanguageManager.Instance;
        languageManager.OnChangeLanguage += new ChangeLanguageEventHandler(OnChangeLanguage);
        // With no supported system language a default culture is used, and any code other than
        // "ru" is forced to "en".
        SmartCultureInfo systemLanguage = languageManager.GetSupportedSystemLanguage() ?? new SmartCultureInfo();
        if(systemLanguage.languageCode != "ru")
            systemLanguage.languageCode = "en";
        languageManager.ChangeLanguage(systemLanguage.languageCode);

        ChildButton = GetComponent<BoxCollider2D>();
        if (ChildButton != null)
        {
            ChildPosition = new Vector3(ChildButton.center.x, ChildButton.center.y, 0);
            ChildSize = new Vector3(ChildButton.size.x, ChildButton.size.y, 0);
        }
    }

    /// <summary>
    /// Disabling the component also stops Update, so a hidden button ignores taps as well as
    /// disappearing with its child sprite and mesh renderers.
    /// </summary>
    public virtual void Enabled(bool en)
    {
        GetComponent<SpriteRenderer>().enabled = en;
        enabled = en;
        foreach (SpriteRenderer o in GetComponentsInChildren<SpriteRenderer>())
            o.enabled = en;
        foreach (MeshRenderer o in GetComponentsInChildren<MeshRenderer>())
            o.enabled = en;
    }

    /// <summary>
    /// Append is replaced only when appending is true; otherwise the previous suffix is reused
    /// after the localized value of Key.
    /// </summary>
    public virtual void ChangeText(string Key, string Append, bool appending = false)
    {
        if (appending)
            this.Append = Append;
        StringKey = Key;
        if (Label != null)
            Label.GetComponent<TextMesh>().text = LanguageManager.Instance.GetTextValue(StringKey) + this.Append;
    }

    public void CompleteAnimation()
    {
        Play = false;
        GetComponent<Animator>().Play("New State");
    }
}
