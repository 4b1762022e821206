/*
 * Checks that refresh makes itemCount active copies of an inactive template, named Item0 onwards,
 * carrying the template's component values, and removes children past the count.
 */
using UnityEngine;
using Xunit;

public class ItemClonerTests : SceneTest
{
	[Fact]
	public void RefreshMakesItemCountClonesAndRemovesLeftovers()
	{
		ULItemCloner cloner = Add<ULItemCloner>("list");
		GameObject template = new GameObject("template");
		template.AddComponent<TrapConfig>().speed = 3;
		template.SetActive(false);
		cloner.cloneItem = template;
		cloner.itemCount = 5;
		cloner.refresh();
		Assert.Equal(5, cloner.transform.childCount);
		cloner.itemCount = 3;
		cloner.refresh();
		Assert.Equal(3, cloner.transform.childCount);
		Transform item = cloner.transform.FindChild("Item2");
		Assert.True(item.gameObject.activeSelf);
		Assert.Equal(3, item.GetComponent<TrapConfig>().speed);
		Assert.Null(cloner.transform.FindChild("Item3"));

		// A negative count, or a missing template, leaves the three existing children as they are.
		cloner.itemCount = -1;
		cloner.refresh();
		cloner.itemCount = 1;
		cloner.cloneItem = null;
		cloner.refresh();
		Assert.Equal(3, cloner.transform.childCount);
	}
}
