/*
 * Fills the u/ó lessons. The test's ord picks one of six fixed word lists, whose words are
 * appended to result, shuffled and cut down to 16.
 */
using lms;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PolishOrtographyLessons
{
    internal static void AddWordsWitU(IList<string> result, Test test)
    {
        string words = string.Empty;
        if ("0".Equals(test.ord))
        {
            words = "kula nuta król góra ucho pióro bóbr buty miód mur głód nauka łódka uroda kaktus półka bóg misiu zuch królik mróz ruch kuter pusty";
        }
        if ("1".Equals(test.ord))
        {
            words = "głupi napój maluch powóz biuro stół skóra usta mózg kura ołówek gruby pokój bluszcz róg ogórek lustro uwaga ósemka spódnica ogród duch głuchy umysł";
        }
        if ("2".Equals(test.ord))
        {
            words = "krótki lupa maruda żarówka muzeum jaskółka zespół dmuchać który paluch naprzód kukułka kremówka bukiet ołówek bluzka kółko uśmiech żółw biurko wróbel kapelusz trójka dziupla";
        }
        if ("3".Equals(test.ord))
        {
            words = "nóż wulkan królewna pudełko wiewiórka komputer główny upadek kościół babunia stróż chudy wróżka córka trudno pułapka borówka brzydula bródka opiekun kłótnia róża ulica kózka";
        }
        if ("4".Equals(test.ord))
        {
            words = "kruchy motorówka lalunia kreskówka dzidziuś ziółko cukier kufel podróż zerówka rurka króciutki jaguar wójt tchórz upał pomału rysunek kuje żuje psuje papuga sznur górnik równo pagórek spóźnienie szczegół włóczka";
        }
        if ("5".Equals(test.ord))
        {
            words = "budulec słój ściółka puchacz płótno wystrój nabój tupot wybuch kluski długopis rózga mnóstwo powróz kostium leciutki dróżka dachówka prócz chór kłódka póty przepiórka próżny czółno sójka fujarka kubeł rachunek matula kożuch pruje snuje wilczur";
        }
        // Words are separated by single spaces, so each token becomes one entry.
        var all = words.Split(new char[] { ' ' });
        foreach (var w in all)
        {
            result.Add(w);
        }
        // Shuffling before the cut makes the 16 kept words a random subset of the lesson list,
        // which has more than 16 words; entries already in result join the shuffle.
        Randomizer.ShuffleList(ref result);
        // Removing from the end trims the list to exactly 16, which CreateTest relies on when it
        // reads words 0 to 15.
        while (result.Count > 16)
        {
            result.RemoveAt(result.Count - 1);
        }
    }
}
