/*
 * Supplies the fixed item catalogues for the game's dress-up and character screens, each as an
 * ArrayList of BaseItem entries built in code. Every getter builds a new list of new items on each
 * call, so a caller may change its list without affecting later calls. Each entry is made from
 * three strings: a numeric string, a slash-separated path shared by the whole list, and a per-item
 * name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DataProvider {

    /// <summary>
    /// Returns four clothing entries under "MommyCare/Clothes". List order follows the Add calls,
    /// so a caller indexing the list gets index 0 as "cloth1" and index 3 as "cloth4".
    /// </summary>
    public static ArrayList GetMommyCareClothesDataList() {
        ArrayList arrayList = new ArrayList();

        arrayList.Add (new BaseItem ("1", "MommyCare/Clothes", "cloth1"));
        arrayList.Add (new BaseItem ("2", "MommyCare/Clothes", "cloth2"));
        arrayList.Add (new BaseItem ("3", "MommyCare/Clothes", "cloth3"));
        arrayList.Add (new BaseItem ("3", "MommyCare/Clothes", "cloth4"));

        return arrayList;
    }

    /// <summary>
    /// Same layout as the clothes list, with four entries named "hair1" to "hair4".
    /// </summary>
    public static ArrayList GetMommyCareHairDataList() {
        ArrayList arrayList = new ArrayList();

        arrayList.Add (new BaseItem ("1", "MommyCare/Hair", "hair1"));
        arrayList.Add (new BaseItem ("2", "MommyCare/Hair", "hair2"));
        arrayList.Add (new BaseItem ("3", "MommyCare/Hair", "hair3"));
        arrayList.Add (new BaseItem ("3", "MommyCare/Hair", "hair4"));

        return arrayList;
    }

    public static ArrayList GetMommyCareCharacterDataList() {
        ArrayList arrayList = new ArrayList();

        arrayList.Add (new BaseItem ("1", "MommyCare/Character", "character1"));
        arrayList.Add (new BaseItem ("2", "MommyCare/Character", "character2"));
        arrayList.Add (new BaseItem ("3", "MommyCare/Character", "character3"));
        arrayList.Add (new BaseItem ("3", "MommyCare/Character", "character4"));

        return arrayList;
    }

    /// <summary>
    /// Unlike the four-entry MommyCare lists, the baby lists hold five entries each, with numeric
    /// strings "1" to "5" matching the name suffix.
    /// </summary>
    public static ArrayList GetBabyClothesDataList() {
        ArrayList arrayList = new ArrayList();

        arrayList.Add (new BaseItem ("1", "BabyDressUp/Clothes", "cloth1"));
        arrayList.Add (new BaseItem ("2", "BabyDressUp/Clothes", "cloth2"));
        arrayList.Add (new BaseItem ("3", "BabyDressUp/Clothes", "cloth3"));
        arrayList.Add (new BaseItem ("4", "BabyDressUp/Clothes", "cloth4"));
        arrayList.Add (new BaseItem ("5", "BabyDressUp/Clothes", "cloth5"));

        return arrayList;
    }

    public static ArrayList GetBabyNipplesDataList() {
        ArrayList arrayList = new ArrayList();

        arrayList.Add (new BaseItem ("1", "BabyDressUp/Nipples", "nipple1"));
        arrayList.Add (new BaseItem ("2", "BabyDressUp/Nipples", "nipple2"));
        arrayList.Add (new BaseItem ("3", "BabyDressUp/Nipples", "nipple3"));
        arrayList.Add (new BaseItem ("4", "BabyDressUp/Nipples", "nipple4"));
        arrayList.Add (new BaseItem ("5", "BabyDressUp/Nipples", "nipple5"));

        return arrayList;
    }

    /// <summary>
    /// Four character entries under "LastScene/Characters"; its GameManager field is named
    /// worldTourCharacterDataList.
    /// </summary>
    public static ArrayList GetWorldTourCharactersDataList() {
        ArrayList arrayList = new ArrayList();

        arrayList.Add (new BaseItem ("1", "LastScene/Characters", "character1"));
        arrayList.Add (new BaseItem ("2", "LastScene/Characters", "character2"));
        arrayList.Add (new BaseItem ("3", "LastScene/Characters", "character3"));
        arrayList.Add (new BaseItem ("3", "LastScene/Characters", "character4"));

        return arrayList;
    }


}
