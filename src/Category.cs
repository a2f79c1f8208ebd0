/*
 * A category built from the "data" sub-dictionary of a payload. Its name comes from the "name"
 * key, and ToString joins the type, id and name. The icon and colour getters return new default
 * values.
 */
using System.Collections.Generic;
using UnityEngine;

public class Category : DataObject
{
    public Category()
    {
    }

    public static Category create(Dictionary<string, object> jData)
    {
        Category instance = new Category();
        instance.data = DictionaryUtils.getDictionary(jData, "data");
        return instance;
    }

    public Sprite getIcon()
    {
        return new Sprite();
    }

    public Color getIconColor()
    {
        return new Color();
    }

    public string getName()
    {
        return getString("name");
    }

    public override string ToString()
    {
        return GetType() + " - id:" + getId() + " - name:" + getString("name");
    }
}
