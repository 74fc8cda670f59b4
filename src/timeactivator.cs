/*
 * Enables the attached Button only while the global time scale differs from a configured target.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class timeactivator : MonoBehaviour
{
    private Button button;
    [SerializeField] private float targetTimeScale = 1.0f;

    private void Awake()
    {
        button = GetComponent<Button>();
    }

    private void Update()
    {
        // Example: with target 1 and time scale 0.95 the button is disabled, but at 0 it is
        // enabled.
        button.interactable = Mathf.Abs(targetTimeScale - Time.timeScale) > 0.1f;
    }
}
