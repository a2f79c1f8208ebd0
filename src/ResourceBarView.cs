/*
 * Builds the resource bar's items from prefabs and edits them afterwards. Energy types use their
 * own prefab, which has a refill counter. Each spawned item is recorded by type in a static map,
 * which the update and lookup methods read. Clear destroys the items and empties the map together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResourceBarView : BaseView<ResourceBarView>
{
	public Transform ResourceContainer;
	public GameObject ResourcePrefab;
	public GameObject ResourcePrefabEnergy;

	/// <summary>
	/// Static so GetGameObject works without an instance. It holds every spawned item keyed by
	/// type. Awake and Clear reset it.
	/// </summary>
	private static Dictionary<ResourceType, GameObject> _resourceItems;

	protected override void Awake()
	{
		base.Awake();
		_resourceItems = new Dictionary<ResourceType, GameObject>();
	}

	public void Clear()
	{
		DestroyChildren(ResourceContainer);
		_resourceItems.Clear();
	}

	public void SpawnItem (ResourceConfig resource, int amount, float percent,bool animate = false)
	{
        GameObject go = ResourcePrefab;
        bool isTypeEnergy = resource.ResourceType == ResourceType.SpEnergy || resource.ResourceType == ResourceType.MpEnergy;
		if (isTypeEnergy)
		{
			go = ResourcePrefabEnergy;
		}

        GameObject newObj = SpawnResourceItem(go, ResourceContainer, resource, amount);
	    // Dictionary.Add throws if the type is already present, so Clear must run before a type is
	    // spawned again.
	    _resourceItems.Add(resource.ResourceType, newObj);
	    // An amount of -1 hides the numeric Amount child and shows the Amount (1) child instead.
	    if (amount == -1)
	    {
	        newObj.transform.Find("Amount").gameObject.SetActive(false);
            newObj.transform.Find("Amount (1)").gameObject.SetActive(true);
	    }
		
		if (isTypeEnergy)
		{
			// A percent within 0.01 of -1 hides the counter. So does amount -1 with percent 0, as
			// sent for premium users. Otherwise percent sets the counter image's fill, so 0.5
			// fills half.
			if (Math.Abs(percent - (-1f)) < 0.01f)
			{
				newObj.transform.Find("RefillCounter").gameObject.SetActive(false);
			}
			else if (amount == -1)
			{
				newObj.transform.Find("RefillCounter").gameObject.SetActive(false);
	        }
			else
			{
				newObj.transform.Find("RefillCounter/Amount").GetComponent<Image>().fillAmount = percent;
			}
		}

		if(animate)
        {
            newObj.GetComponent<Animator>().Play("ResourceIconFadeIn");
        }
	}

    public void UpdateEnergy(ResourceType resourceType, int amount, float percent)
	{
        if (!HasEnergy(resourceType))
        {
            Debug.LogError("Can't update Energy " + resourceType + "! Missing Object :'(");
            return;
        }
        EditItem(_resourceItems[resourceType], amount, percent);
    }

    /// <summary>
    /// This is true for any type that has an item, not only energy types.
    /// </summary>
    public bool HasEnergy(ResourceType resourceType)
    {
        return _resourceItems.ContainsKey(resourceType);
    }

    private void EditItem(GameObject obj, int amount, float percent)
	{
        obj.transform.Find("Amount").GetComponent<Text>().text = amount.ToString();

		// Unlike SpawnItem, any other percent switches the counter back on, so an item spawned
		// with a hidden counter can show it again.
		if (Math.Abs(percent - (-1f)) < 0.01f)
		{
			obj.transform.Find("RefillCounter").gameObject.SetActive(false);
        }
		else
		{
            obj.transform.Find("RefillCounter").gameObject.SetActive(true);
            obj.transform.Find("RefillCounter/Amount").GetComponent<Image>().fillAmount = percent;
		}
	}

	public static GameObject GetGameObject(ResourceType resourceType)
	{
		if (!_resourceItems.ContainsKey(resourceType))
		{
			return null;
		}

		return _resourceItems[resourceType];
	}

    /// <summary>
    /// Reads the number back from the item's Amount text. It returns -1 when the type has no item,
    /// and text that is not a whole number makes Convert.ToInt32 throw.
    /// </summary>
    public int GetLastResourceValue(ResourceType resourceType)
    {
        if (!HasEnergy(resourceType))
        {
            return -1;
        }

        string amount = _resourceItems[resourceType].transform.Find("Amount").GetComponent<Text>().text;
        return Convert.ToInt32(amount);
    }
}
