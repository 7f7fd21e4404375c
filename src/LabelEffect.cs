/*
 * Shows a text label with a pop-in then a fade-out: ShowLabel sets the text and activates the
 * object, Update grows the scale and then lowers alpha each frame, and Reset restores scale 0 and
 * alpha 1 and hides it.
 */
using UnityEngine;

public class LabelEffect : MonoBehaviour 
{
    private Vector3 scale_detal = new Vector3(0.03f, 0.03f, 0);
    private UILabel label;
    private Transform m_transform;
    private float count_time;
    private float effect_time = 2;
    private bool is_show;
    public void ShowLabel(string text)
    {
        gameObject.SetActive(true);
        if (label == null)
        {
            m_transform = transform;
            label = m_transform.GetComponent<UILabel>();
        }
        label.text = text;
        is_show = true;
    }

    void Update()
    {
        // Skips frames while time is stopped, so the effect freezes during a pause.
        if (Time.deltaTime == 0)
        {
            return;
        }
        if (is_show)
        {
            // From scale 0, 34 steps of 0.03 pass 1, then about 67 steps of 0.015 bring alpha from
            // 1 to 0.
            if (m_transform.localScale.x < 1)
            {
                m_transform.localScale += scale_detal;
            }
            else
            {
                label.alpha -= 0.015f;
                if (label.alpha <= 0)
                {
                    Reset();
                }
            }
        }
    }

    private void Reset()
    {
        is_show = false;
        m_transform.localScale = new Vector3(0, 0, 0);
        label.alpha = 1;
        gameObject.SetActive(false);
    }
}
