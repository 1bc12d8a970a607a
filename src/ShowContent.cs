/*
 * Expands or collapses one extras entry's content panel inside the shared "Extras
 * Elements-Contents Panel" list and scrolls the main scrollbar so the entry comes into view. Only
 * one entry is open at a time: opening another first calls Show on the open one, which toggles it
 * closed. Each toggle grows or shrinks the shared list by the fixed content_height. The entry's
 * index, parsed from its container's "Extras N" name, sets the scroll target, and a one-frame
 * coroutine retries the scroll when the target comes out negative.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ShowContent : MonoBehaviour {

    
    public GameObject container;
    public Text element_name;
    public GameObject content;

    /// <summary>
    /// Fixed heights in UI units: the expanded content panel and one list element are assumed to be
    /// this tall.
    /// </summary>
    float content_height = 296.5688f;
    float element_height = 90.66431f;
    float vertical_space;
    public Scrollbar scroll;
    Scrollbar main_scroll;

    bool active;
    Vector2 offsetmin;
    Vector2 offsetmax;
    int element_id;
    
	// Use this for initialization
	void Start ()
    {
        // The container must be named "Extras " plus an integer, e.g. "Extras 3" gives element_id
        // 3; any other name makes int.Parse throw.
        element_id = int.Parse(container.name.Replace("Extras ", string.Empty));
        main_scroll = GameObject.Find("Scrollbar").GetComponent<Scrollbar>();
        vertical_space = GameObject.Find("Extras Elements-Contents Panel").GetComponent<VerticalLayoutGroup>().spacing;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Keeps the main scrollbar from resting at exactly 0 by nudging it to 0.001.
        if (main_scroll.value == 0)
        {
            main_scroll.value = 0.001f;
        }
	}

    /// <summary>
    /// Caches the shared panel's offsets before each resize, because the size changes and the
    /// scroll formula below use the values from before the change.
    /// </summary>
    void Actualizar_Offsets()
    {
        offsetmin = GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMin;
        offsetmax = GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMax;
    }

    public void Show ()
    {

        if (!active)
        {
            // GameObject.Find only returns active objects, and this entry's own content is hidden
            // while it is inactive, so any hit belongs to another open entry.
            GameObject previous_active = GameObject.Find("Content Panel");

            if (previous_active == null)
            {

                content.SetActive(true);
                active = true;
                scroll.value = 1;

                Actualizar_Offsets();
                float first_offset = offsetmax.y;

                // The first two assignments are replaced by the next two; the end state keeps
                // offsetMax.y and lowers offsetMin.y by content_height.
                if (offsetmax.y > 0)
                {
                    GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMin = new Vector2(offsetmin.x, offsetmin.y - offsetmax.y);
                    GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMax = new Vector2(offsetmax.x, 0);
                    GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMin = new Vector2(offsetmin.x, offsetmin.y - content_height);
                    GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMax = new Vector2(offsetmax.x, first_offset);
                }
                else if (offsetmax.y <= 0)
                {
                    // When offsetMax.y is zero or negative, the top edge is set to 0 while the
                    // bottom drops by content_height.
                    GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMin = new Vector2(offsetmin.x, offsetmin.y - content_height);
                    GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMax = new Vector2(offsetmax.x, 0);

                }

                // Worked example with spacing 10, element_id 3 and an old height (offsetmax.y -
                // offsetmin.y) of 700: down = (100.66431 * 3) / 996.5688 ≈ 0.303, so value ≈
                // 0.697.
                float down = ((element_height + vertical_space) * element_id) / Mathf.Abs((offsetmax.y - offsetmin.y) + content_height);
                float value = 1 - down;

                if (value >= 0)
                {
                    main_scroll.value = value;
                }
                else
                {
                    // A negative target cannot be used directly; the coroutine recomputes it one
                    // frame later.
                    float main_scroll_value = main_scroll.value;
                    StartCoroutine(Position(main_scroll_value));
                }

            }
            else
            {
                // Closes the open entry through its own ShowContent first, so the shared panel
                // shrinks before this one grows; this depends on that exact child path under the
                // other panel's parent.
                previous_active.transform.parent.FindChild("Element/Extra Image Background/Extra Image").GetComponent<ShowContent>().Show();
                content.SetActive(true);
                active = true;
                scroll.value = 1;

                Actualizar_Offsets();
                float first_offset = offsetmax.y;

                if (offsetmax.y > 0)
                {
                    GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMin = new Vector2(offsetmin.x, offsetmin.y - offsetmax.y);
                    GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMax = new Vector2(offsetmax.x, 0);
                    GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMin = new Vector2(offsetmin.x, offsetmin.y - content_height);
                    GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMax = new Vector2(offsetmax.x, first_offset);
                }
                else if (offsetmax.y <= 0)
                {
                    GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMin = new Vector2(offsetmin.x, offsetmin.y - content_height);
                    GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMax = new Vector2(offsetmax.x, 0);
                }

                float down = ((element_height + vertical_space) * element_id) / Mathf.Abs((offsetmax.y - offsetmin.y) + content_height);
                float value = 1 - down;

                if (value >= 0)
                {
                    main_scroll.value = value;
                }
                else
                {
                    float main_scroll_value = main_scroll.value;
                    StartCoroutine(Position(main_scroll_value));
                }
            }

        }
        else
        {
            // Collapsing mirrors expanding: the bottom edge is raised by content_height, with the
            // same split on offsetMax.y.
            content.SetActive(false);
            active = false;

            Actualizar_Offsets();
            float first_offset = offsetmax.y;

            if (offsetmax.y > 0)
            {
                GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMin = new Vector2(offsetmin.x, offsetmin.y - offsetmax.y);
                GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMax = new Vector2(offsetmax.x, 0);
                GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMin = new Vector2(offsetmin.x, offsetmin.y + content_height);
                GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMax = new Vector2(offsetmax.x, first_offset);
            }
            else if (offsetmax.y <= 0)
            {
                GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMin = new Vector2(offsetmin.x, offsetmin.y  + content_height);
                GameObject.Find("Extras Elements-Contents Panel").GetComponent<RectTransform>().offsetMax = new Vector2(offsetmax.x, 0);
            }
        }

    }

    /// <summary>
    /// Closes whichever entry is open by toggling it; nothing happens when none is open.
    /// </summary>
    public void Hide_All ()
    {
        GameObject previous_active = GameObject.Find("Content Panel");

        if (previous_active != null)
        {
            previous_active.transform.parent.FindChild("Element/Extra Image Background/Extra Image").GetComponent<ShowContent>().Show();
        }
    }


    IEnumerator Position(float main_scroll_value)
    {
        bool value_changed = false;
        if (main_scroll_value != main_scroll.value)
        {
            value_changed = true;
        }

        // Yielding a plain value makes Unity resume the coroutine on the next frame, so the
        // scrollbar is read again one frame later.
        yield return value_changed;

        float down = ((element_height + vertical_space) * element_id) / Mathf.Abs((offsetmax.y - offsetmin.y) + content_height);
        float value = 1 - down;
        // The scrollbar is moved only when its current value is at or above the recomputed target.
        if (main_scroll.value - value >= 0)
        {
            main_scroll.value = value;
        }
        StopCoroutine(Position(main_scroll_value));

    }

}
