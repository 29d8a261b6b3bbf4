/*
 * Runs a quit-confirmation menu. While enabled it listens to KeyListener, and both the Escape key
 * and Cancel call ShowMenu, while OK quits the application. Start puts the menu in its hidden
 * state: backdrop inactive, raycasts off, backdrop colour transparent and the panel shifted 1000
 * units up.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class QuitMenu : MonoBehaviour 
{

	bool isMoving;
	bool menuShown;

	public GraphicRaycaster PanelRaycaster;
	public GameObject BackObject;
	public RectTransform QuitMenuPanel;
	public Image BackPanel;

	Vector2 MenuShift = new Vector2(0,1000);
	float TargetAlpha = 0.8f;

	DG.Tweening.Sequence seq;

	#region Public

    public void ProcessKey(KeyCode key)
    {
        if (key == KeyCode.Escape)
            ShowMenu();
    }

	#endregion

	#region Awake/Start

	void Awake()
	{
		
	}

	void Start()
	{
		BackObject.SetActive(false);
		PanelRaycaster.enabled = false;

		BackPanel.color = Color.clear;

		QuitMenuPanel.localPosition = MenuShift;

		isMoving = menuShown = false;
	}

    #endregion

    float AnimationDuration = 0.25f;

    #region Subscriptions

	void OnEnable()
	{
        KeyListener.OnKeyPressed += ProcessKey;
    }
	
	void OnDisable()
	{
        KeyListener.OnKeyPressed -= ProcessKey;
	}

	#endregion
    #region Pressed

	public void OkPressed()
	{
        Application.Quit();
        
	}

	public void CancelPressed()
	{
		ShowMenu();	
	}

    #endregion
    #region Animations

    /// <summary>
    /// Clears the moving flag and deactivates the backdrop object only when the menu ended up
    /// hidden.
    /// </summary>
    void OnCompleteHide()
	{
		isMoving = false;
		if (!menuShown)
			BackObject.SetActive(false);
	}

    #endregion
}
