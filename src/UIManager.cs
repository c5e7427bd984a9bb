using UnityEngine;

/// <summary>
/// Shows the logo once per launch, then the main panel
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public LogoPanelScript LogoPanel;
    public GameObject MainPanel;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (!PlayerData.LogoShown)
        {
            PlayerData.LogoShown = true;
            LogoPanel.Enable();
        }
        else
        {
            EnableMainPanel();
        }
    }

    public void EnableMainPanel()
    {
        MainPanel.SetActive(true);
    }
}
