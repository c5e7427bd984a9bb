using UnityEngine;

/// <summary>
/// FlashlightScript is on top of the ring and perform flashes of light
/// </summary>
public class FlashlightScript : MonoBehaviour
{
    const float BaseDelay = 4f; //base delay between flashes of light

    float _delayTimer;
    bool _flashEnabled;
    GameObject _flashlight;

    private void Awake()
    {
        _flashlight = transform.GetChild(0).gameObject;
        _flashlight.SetActive(false);
        // Each interval is a random 4 to 8 seconds so multiple flashlights do not flash in sync.
        _delayTimer = BaseDelay + Random.Range(0, BaseDelay);
    }

    private void Update()
    {
        // The countdown pauses while a flash is lit.
        if (_flashEnabled)
            return;
        _delayTimer -= Time.deltaTime;

        if (_delayTimer <= 0)
            EnableFlash();
    }

    void EnableFlash()
    {
        _flashlight.SetActive(true);
        _flashEnabled = true;
        _delayTimer = BaseDelay + Random.Range(0, BaseDelay);
        // The flash stays on for 0.1 second.
        Invoke("DisableFlash", 0.1f);
    }

    void DisableFlash()
    {
        _flashlight.SetActive(false);
        _flashEnabled = false;
    }
}
