/*
 * Asset holding the item and recipe lists. After deserialization it groups recipes by class. It
 * also links each recipe's result and ingredients to their Item entries, so later code can read
 * those items directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Backpack
{
	[CreateAssetMenu(menuName = "Survival/Items", fileName = "Items")]
	public class Items : ScriptableObject, ISerializationCallbackReceiver
	{
		[FormerlySerializedAs("list")]
		public Item[] List;
		public Recipe[] Recipes;
		[System.NonSerialized]
		public Dictionary<RecipeClass, List<Recipe>> RecipesByClass;

		public Item Get(ThingType uid)
		{
			if (uid == Item.None)
			{
				return null;
			}

			// Linear search; the first entry with a matching id wins, and an unknown id returns
			// null.
			for (int i = 0, count = List.Length; i < count; i++)
			{
				if (List[i].Uid.Equals(uid))
				{
					return List[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the recipes that use the thing as an ingredient, not as their result; None gives
		/// an empty array.
		/// </summary>
		public Recipe[] GetRecipesFor(ThingType uid)
		{
			var list = new List<Recipe>();
			if (uid == Item.None)
			{
				return list.ToArray();
			}

			for (int i = 0, count = Recipes.Length; i < count; i++)
			{
				if (Recipes[i].Contains(uid))
				{
					list.Add(Recipes[i]);
				}
			}
			return list.ToArray();
		}

		public void OnBeforeSerialize()
		{ }

		public void OnAfterDeserialize()
		{
			RecipesByClass = new Dictionary<RecipeClass, List<Recipe>>();

			foreach (var recipe in Recipes)
			{
				if (!RecipesByClass.ContainsKey(recipe.Kind))
				{
					RecipesByClass[recipe.Kind] = new List<Recipe>();
				}
				RecipesByClass[recipe.Kind].Add(recipe);

				recipe.Result.Item = Get(recipe.Result.Thing);

				foreach (var ingredient in recipe.Ingredients)
				{
					ingredient.Item = Get(ingredient.Thing);
				}
			}
		}
	}
}
