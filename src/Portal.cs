using UnityEngine;
using System.Collections;

public class Portal : MonoBehaviour
{
    [SerializeField] private Material targetMaterial;
    [SerializeField] private string effectPropertyName = "_Effect";
    [SerializeField] private float duration = 20.0f;
    [SerializeField] private float targetValue = 1f;

    private Material material;
    private float initialEffectValue;
    private Renderer[] childRenderers;

    /// <summary>
    /// Runs as a coroutine so the effect is zeroed on the first frame, then the fade starts ten
    /// seconds later on whatever children exist by then.
    /// </summary>
    private IEnumerator Start()
    {
        childRenderers = GetComponentsInChildren<Renderer>();

        // Reset the effect value on all children
        foreach (Renderer renderer in childRenderers)
        {
            // Renderer.materials returns per-renderer instances, so resetting here does not touch
            // the shared asset.
            foreach (Material material in renderer.materials)
            {
                material.SetFloat(effectPropertyName, 0f);
            }
        }

        // Wait for some time before scanning children
        yield return new WaitForSeconds(10.0f);

        // Scan children renderers
        childRenderers = GetComponentsInChildren<Renderer>();

        // Start processing materials
        StartCoroutine(ChangeEffectOverTimeOnChildren());
    }

    private IEnumerator ChangeEffectOverTimeOnChildren()
    {
        // Iterate over renderers and materials to start processing
        foreach (Renderer renderer in childRenderers)
        {
            foreach (Material material in renderer.materials)
            {
                // Only "piece" and "piecer" objects fade; other child renderers keep the zeroed
                // value.
                if (renderer.gameObject.CompareTag("piece") || renderer.gameObject.CompareTag("piecer"))
                {
                    if (material.HasProperty(effectPropertyName))
                    {
                        // Start a new coroutine for each material to process them in parallel
                        StartCoroutine(ChangeEffectOverTime(material));

                        // Disable GameObject if it has a "piecer" tag
                        if (renderer.gameObject.CompareTag("piecer"))
                        {
                            // Deactivating here stops this renderer's remaining materials from
                            // being visited, since the check runs per material.
                            renderer.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        yield return null;
    }

    private IEnumerator ChangeEffectOverTime(Material material)
    {
        float initialEffectValue = material.GetFloat(effectPropertyName);
        float elapsedTime = 0.0f;

        // The loop exits once elapsed time reaches duration, e.g. 20 seconds with the default; a
        // zero duration skips straight to the final set.
        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;
            float currentValue = Mathf.Lerp(initialEffectValue, targetValue, elapsedTime / duration);
            material.SetFloat(effectPropertyName, currentValue);
            yield return null;
        }

        // Forces the exact target because the last Lerp step may stop short of it.
        material.SetFloat(effectPropertyName, targetValue);
    }
}
