/*
 * Crafting data: a recipe lists ingredient things with amounts, one result and a class. Its Rate
 * is what the crafting queue waits between units.
 */
using System;
using System.Linq;

namespace Backpack
{
	[Serializable]
	public class Ingredient
	{
		public ThingType Thing;

		[NonSerialized]
		public Item Item;

		public int Amount;
	}

	[Serializable]
	public class Recipe
	{
		public Ingredient[] Ingredients;

		public Ingredient Result;

		public RecipeClass Kind;

		public int Rate = 50;

		public bool Contains(ThingType uid)
		{
			return Ingredients.Any(ingredient => ingredient.Thing == uid);
		}
	}
}
