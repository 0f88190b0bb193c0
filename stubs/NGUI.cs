// Stand-in for the NGUI package's widgets used by src/ (UISprite, UILabel, UIButton, UIPanel, UIScrollView,
// SpringPanel, NGUITools). Not NGUI's code: plain replacements written from their callers; nothing is drawn.
using System;
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public float fillAmount = 1;
}

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite, hoverSprite, pressedSprite;
}

public class UIPanel : MonoBehaviour
{
    public Transform cachedTransform => transform;
    public GameObject cachedGameObject => gameObject;
}

public class UIScrollView : MonoBehaviour
{
    public bool canMoveHorizontally = true, canMoveVertically;
}

// Springs the object's local position to the target over the following frames; a greater strength is faster.
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel spring = go.GetComponent<SpringPanel>();
        if (spring == null) spring = go.AddComponent<SpringPanel>();
        spring.target = pos;
        spring.strength = strength;
        spring.enabled = true;
        return spring;
    }

    void Update()
    {
        Vector3 left = target - transform.localPosition;
        transform.localPosition = target - left * (float)Math.Exp(-strength * Time.deltaTime);
        if (left.magnitude < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<T>() != null) return t.GetComponent<T>();
        return null;
    }
}
