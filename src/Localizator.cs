/*
 * Resolves text keys that start with "#" into display text, in Polish when the Sage's language is
 * "pl" and in English otherwise. CheckTextMesh, which App runs over every TextMesh at startup,
 * fills the "#featureN" slots from the Sage's fullVersionItems and passes any other "#" key
 * through translate.
 */
using UnityEngine;
using System;

public class Localizator
{
    public static string translate(string what)
    {
        if (isPl())
        {
            return translatePl(what);
        }
        return translateEn(what);
    }

    /// <summary>
    /// For a key it does not know, the Polish table returns the key with ".pl" appended: "#menu"
    /// becomes "#menu.pl".
    /// </summary>
    static string translatePl(string what)
    {
        if ("#fullVersion".Equals(what))
        {
            return "pełna wersja";
        }

        if ("#buyFullVersion".Equals(what))
        {
            return "kupuję";
        }

        if ("#best".Equals(what))
        {
            return "rekord";
        }

        if ("#last".Equals(what))
        {
            return "ostatnio";
        }

        if ("#paused".Equals(what))
        {
            return "pauza";
        }
        return what + ".pl";
    }

    static string translateEn(string what)
    {
        if ("#fullVersion".Equals(what))
        {
            return "full Version";
        }

        if ("#buyFullVersion".Equals(what))
        {
            return "buy full version ";
        }

        if ("#best".Equals(what))
        {
            return "best";
        }

        if ("#last".Equals(what))
        {
            return "last";
        }
        if ("#paused".Equals(what))
        {
            return "paused";
        }

        // An unknown key comes back unchanged in English.
        return what;
    }

    static bool isPl()
    {
        return "pl".Equals(App.app.sage.language);
    }

    /// <summary>
    /// Text without a leading "#" is left as it is. For "#featureN", the parent object is shown
    /// only when fullVersionItems has more than N entries: with 2 items, #feature0 and #feature1
    /// get the item texts, while the parents of #feature2 to #feature4 are hidden and their text is
    /// left unchanged.
    /// </summary>
    public static void CheckTextMesh(TextMesh textMesh)
    {
        if (!textMesh.text.StartsWith("#"))
        {
            return;
        }

        String s = textMesh.text;

        if ("#feature0".Equals(s)) {
            if (App.app.sage.fullVersionItems.Count > 0) {
                textMesh.text = App.app.sage.fullVersionItems[0];                
            }
            textMesh.transform.parent.gameObject.SetActive(App.app.sage.fullVersionItems.Count > 0);
            return;
        }

        if ("#feature1".Equals(s))
        {
            if (App.app.sage.fullVersionItems.Count > 1)
            {
                textMesh.text = App.app.sage.fullVersionItems[1];
            }
            textMesh.transform.parent.gameObject.SetActive(App.app.sage.fullVersionItems.Count > 1);
            return;
        }

        if ("#feature2".Equals(s))
        {
            if (App.app.sage.fullVersionItems.Count > 2)
            {
                textMesh.text = App.app.sage.fullVersionItems[2];
            }
            textMesh.transform.parent.gameObject.SetActive(App.app.sage.fullVersionItems.Count > 2);
            return;
        }

        if ("#feature3".Equals(s))
        {
            if (App.app.sage.fullVersionItems.Count > 3)
            {
                textMesh.text = App.app.sage.fullVersionItems[3];
            }
            textMesh.transform.parent.gameObject.SetActive(App.app.sage.fullVersionItems.Count > 3);
            return;
        }
        
        if ("#feature4".Equals(s))
        {
            if (App.app.sage.fullVersionItems.Count > 4)
            {
                textMesh.text = App.app.sage.fullVersionItems[4];
            }
            textMesh.transform.parent.gameObject.SetActive(App.app.sage.fullVersionItems.Count > 4);
            return;
        }
        textMesh.text = translate(textMesh.text);
        
    }
}
