/*
 * Describes one selectable item by id, base name, image name, lock flag and price, and builds its
 * image path by joining the base and image names, with a grid folder prefix for the grid view.
 */
using UnityEngine;

public class BaseItem
{
	public string id;

	public string baseName;

	public string imageName;

	public bool isLocked;

	public int price;

	public BaseItem()
	{
	}

	public BaseItem(string id, string baseName, string imageName)
	{
		this.id = id;
		this.baseName = baseName;
		this.imageName = imageName;
	}

	public BaseItem(string id, string baseName, string imageName, bool isLocked, int price)
	{
		this.id = id;
		this.baseName = baseName;
		this.imageName = imageName;
		this.isLocked = isLocked;
		this.price = price;
	}

	public virtual string getGridImagePath()
	{
		// Example: baseName "Hats" and imageName "cap" give "GridItems/Hats/cap" here and
		// "Hats/cap" in getInGameImageName; subclasses may override both.
		string result = "GridItems/" + baseName + "/" + imageName;
		return result;
	}

	public virtual string getInGameImageName()
	{
		return baseName + "/" + imageName;
	}
}
