/*
 * Shows one Counter on its own object. The Counter calls DataToUi, which formats the value into a
 * TextMesh using textMeshMask and forwards the counter to an optional ICounterListener component.
 * Both components are looked up once and cached until Clear resets them. Each frame it also picks
 * between two colours, using the highlighting colour while the counter equals the app's points.
 */
using System;
using UnityEngine;

public class CounterListener : MonoBehaviour
{
    public Counter counter;
    public Counter highlightCounter;
    public string textMeshMask;
    public Color normalColor;
    public Color highlightingColor;
    private TextMesh tm;

    public ICounterListener counterListener;
    public bool initialized;

    public void Clear()
    {
        tm = null;
        counterListener = null;
        initialized = false;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        checkHighlighted();
    }

    private void checkHighlighted()
    {
        // Needs highlightCounter assigned, but compares counter itself with the app's points. A
        // zero value never highlights.
        if (highlightCounter != null && counter.value == App.app.points.value && counter.value != 0)
        {
            Go.SetColor(gameObject, highlightingColor);
        }
        else
        {
            Go.SetColor(gameObject, normalColor);
        }
    }

    public void DataToUi(Counter c)
    {
        // Components are fetched on the first call after Start or Clear and reused afterwards.
        if (!initialized)
        {
            tm = (TextMesh)GetComponent(typeof(TextMesh));
            counterListener = (ICounterListener)GetComponent(typeof(ICounterListener));
            initialized = true;
        }

        
        if (tm != null)
        {
            tm.text = GetFormattedText(c);            
        }

        if (counterListener != null)
        {
            counterListener.OnDataChange(c);
        }
    }

    /// <summary>
    /// Masks are tried in order: the exact "am.pm." and "A3" masks, then the "#levelNo" and
    /// "#value" placeholders, and otherwise a numeric format string for int.ToString.
    /// </summary>
    public string GetFormattedText(Counter c)
    {
        if ("am.pm.".Equals(textMeshMask))
        {
            // 43200 seconds is twelve hours, so values from noon on show "p.m." and earlier ones
            // show nothing.
            return c.value < 43200 ? String.Empty : "p.m.";
        }

        if ("A3".Equals(textMeshMask))
        {
            // Groups values in threes: 7 gives letter index 2 and number 2, so the text is "C-2".
            int letterNo = c.Int() / 3;
            int numberNo = c.Int() % 3 + 1;
            return letter(letterNo) + "-" + numberNo;
        }

        if (textMeshMask.Contains("#levelNo"))
        {
            return textMeshMask.Replace("#levelNo", (App.app.sage.currentLevel + 1).ToString());
        }

        if (textMeshMask.Contains("#value"))
        {
            return textMeshMask.Replace("#value", c.Int().ToString());
        }

        return c.Int().ToString(textMeshMask);
    }

    private string letter(int letterNo)
    {
        switch (letterNo)
        {
            case 0: return "A";
            case 1: return "B";
            case 2: return "C";
            case 3: return "D";
            case 4: return "E";
            default:
                // Any index past 4 falls back to "Z".
                return "Z";
        }
    }
}
