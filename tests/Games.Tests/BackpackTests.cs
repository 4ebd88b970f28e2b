/*
 * Tests the inventory code against a small item database built fresh for each test: wood stacks to
 * 10, stone to 3, a knife does not stack, and one recipe turns two wood and one stone into a
 * knife. Containers come from ContainersFactory, either directly or through an installed scene
 * whose Probe exposes the container. Show renders each cell as uid plus quantity, with "*" for
 * selected and "-" for empty, so every assertion compares the whole layout. The tests cover
 * putting, removing, selecting, swapping and combining, saving and loading by uid, recipe lookup,
 * and a crafting queue that advances in real time.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Backpack;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

namespace Games.Tests
{
    public class BackpackTests : World
    {
        /// <summary>
        /// These three uids match the items built in Db, which is how a ThingType finds its Item.
        /// </summary>
        private static readonly ThingType Wood = new ThingType("wood"), Stone = new ThingType("stone"), Knife = new ThingType("knife");
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own database.
        /// </summary>
        private readonly Items _items = Db();

        private class Probe : MonoInstaller
        {
            public DiContainer Di => Container;
            public override void InstallBindings() { }
        }

        /// <summary>
        /// Builds an Item from JSON: _uid becomes its uid, and Stackable and StackSize set its
        /// stacking; by default it stacks up to 10.
        /// </summary>
        private static Item It(string uid, bool stackable = true, int size = 10) => JsonUtility.FromJson<Item>(
            "{'_uid':'" + uid + "','Parametres':{'Stackable':" + (stackable ? "true" : "false") + ",'StackSize':" + size + "}}");

        private static Ingredient Of(ThingType thing, int amount) => new Ingredient { Thing = thing, Amount = amount };

        /// <summary>
        /// Calls OnAfterDeserialize by hand after filling List and Recipes, as serialization would,
        /// so the Get and recipe lookups used by ItemsFindThingsAndRecipes work. The recipe is in
        /// the Weapons class with Rate 2.
        /// </summary>
        private static Items Db()
        {
            var items = ScriptableObject.CreateInstance<Items>();
            items.List = new[] { It("wood"), It("stone", true, 3), It("knife", false) };
            items.Recipes = new[] { new Recipe { Ingredients = new[] { Of(Wood, 2), Of(Stone, 1) }, Result = Of(Knife, 1), Kind = RecipeClass.Weapons, Rate = 2 } };
            ((ISerializationCallbackReceiver)items).OnAfterDeserialize();
            return items;
        }

        /// <summary>
        /// For example, a cell with 10 selected wood reads "wood10*", and a three-cell bag reads
        /// "wood10,wood3,-".
        /// </summary>
        private static string Show(ContainerManager manager) =>
            string.Join(",", manager.Container.Cells.Select(c => c.IsEmpty() ? "-" : c.Thing.Uid.Uid + c.Quantity + (c.Selected ? "*" : "")));

        /// <summary>
        /// Containers with the same uid share saved state, which ContainerSavesAndLoadsByUid relies
        /// on.
        /// </summary>
        private StackContainer Stack(int size = 3, string uid = "bag") =>
            new ContainersFactory(_items).Stack(new Container.Settings { Uid = uid, Size = size });

        [Fact]
        public void InstalledStackAndCellViewsShareTheMainContainer()
        {
            Probe probe = null;
            SceneManager.Register("bag", () =>
            {
                var go = new GameObject("Context");
                var installer = go.AddComponent<InventoryInstaller>();
                // The installer's _items field is private, so the test sets it through reflection.
                typeof(InventoryInstaller).GetField("_items", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(installer, _items);
                var context = go.AddComponent<SceneContext>();
                context.Installers.Add(installer);
                context.Installers.Add(probe = go.AddComponent<Probe>());
            });
            SceneManager.LoadScene("bag");
            var stack = probe.Di.Resolve<StackContainer>();
            var cells = probe.Di.Resolve<CellContainer>();
            Assert.True(stack.Put(Wood, 12));
            Assert.True(cells.Put(2, Stone, 2));
            // The 12 wood put through the stack view fill 10 and 2, and the stone put into cell 2
            // sits beside them, which shows that both views write to one container.
            Assert.Equal("wood10,wood2,stone2", Show(cells));
            Assert.Equal(2, stack.Count(Stone));
            var factory = probe.Di.Resolve<ContainersFactory>();
            // The factory returns the installed container for the uid "Main", and a new container
            // for any other uid.
            Assert.Same(cells.Container, factory.Container(new Container.Settings { Uid = "Main", Size = 9 }));
            Assert.NotSame(cells.Container, factory.Container(new Container.Settings { Uid = "Other", Size = 3 }));
        }

        [Fact]
        public void StackPutsIntoStacksThenEmptyCells()
        {
            var stack = Stack();
            var fired = 0;
            stack.Listen(() => fired++);
            Assert.True(stack.Put(Wood, 7));
            Assert.True(stack.Put(Wood, 6));
            // 7 wood fill one cell; 6 more top it up to 10 and put the other 3 in the next cell.
            Assert.Equal("wood10,wood3,-", Show(stack));
            // 4 stone need two cells because stone stacks to 3, but only one cell is free, so the
            // put fails and nothing changes.
            Assert.False(stack.Put(Stone, 4));
            Assert.Equal("wood10,wood3,-", Show(stack));
            Assert.True(stack.Put(Stone, 3));
            // 8 more wood fail: the wood3 cell has room for 7 and no empty cell is left.
            Assert.False(stack.Put(Wood, 8));
            Assert.Equal("wood10,wood3,stone3", Show(stack));
            Assert.False(stack.Put(Item.None) || stack.Put(Wood, 0));
            Assert.Equal(13, stack.Count(Wood));
            // Listeners fire only on the three puts that succeed.
            Assert.Equal(3, fired);
        }

        [Fact]
        public void StackSelectsAndRemoves()
        {
            var stack = Stack();
            stack.Put(Wood, 13);
            stack.Put(Stone, 1);
            stack.Select(Wood);
            // Selecting a thing marks every cell that holds it. Selecting a thing the stack does
            // not hold throws.
            Assert.Equal("wood10*,wood3*,stone1", Show(stack));
            Assert.Throws<Exception>(() => stack.Select(Knife));
            Assert.True(stack.Remove(Wood));
            // A plain Remove takes one from the first matching cell and clears the selection.
            Assert.Equal("wood9,wood3,stone1", Show(stack));
            Assert.False(stack.Remove(Wood, 13));
            // 13 exceeds the 12 held, so that removal fails. 11 empties the first cell (9) and
            // takes 2 from the second.
            Assert.True(stack.Remove(Wood, 11));
            Assert.Equal("-,wood1,stone1", Show(stack));
            Assert.True(stack.Remove(Stone));
            Assert.False(stack.Remove(Stone) || stack.Contains(Stone) || stack.Remove(Item.None));
        }

        [Fact]
        public void CellsPutRemoveSwapAndCombine()
        {
            var cells = new ContainersFactory(_items).Cell(new Container.Settings { Uid = "bag", Size = 3 });
            Assert.True(cells.Put(0, Wood, 7));
            // Each of these fails: 7+4 exceeds the stack of 10, another thing is already in cell
            // 0, 3 and -1 are outside a size of 3, and a knife does not stack to 2.
            Assert.False(cells.Put(0, Wood, 4) || cells.Put(0, Stone) || cells.Put(3, Wood) || cells.Put(-1, Wood) || cells.Put(1, Knife, 2));
            Assert.True(cells.Put(1, Knife));
            Assert.False(cells.Put(1, Knife));
            Assert.True(cells.Remove(0, Wood, 2));
            Assert.False(cells.Remove(0, Stone) || cells.Remove(2, Wood));
            var all = cells.Container.Cells;
            // Swapping cell 0 with cell 1 succeeds, but swapping a cell with itself fails.
            Assert.True(cells.Swap(0, all[1]));
            Assert.False(cells.Swap(0, all[0]));
            Assert.Equal("knife1,wood5,-", Show(cells));
            cells.Put(2, Wood, 8);
            // Cell 2's wood8 fills to 10 from cell 1's wood5, which keeps the remaining 3.
            Assert.True(cells.SwapOrCombine(2, all[1]));
            Assert.Equal("knife1,wood3,wood10", Show(cells));
            cells.Remove(2, Wood, 9);
            // Cell 2 now holds 1 wood, so all 3 from cell 1 move in, making wood4 and leaving cell
            // 1 empty.
            Assert.True(cells.SwapOrCombine(2, all[1]));
            Assert.Equal("knife1,-,wood4", Show(cells));
            // Empty cell 1 and the knife cell swap, since there is nothing to combine.
            Assert.True(cells.SwapOrCombine(1, all[0]));
            cells.Select(2);
            Assert.Same(all[2], cells.Selected());
            cells.Deselect(2);
            Assert.Equal("-,knife1,wood4", Show(cells));
        }

        [Fact]
        public void ContainerSavesAndLoadsByUid()
        {
            var stack = Stack();
            stack.Put(Wood, 4);
            stack.Put(Stone, 2);
            stack.Container.Save();
            var fresh = Stack();
            // A new container with the same uid starts empty until Load is called.
            Assert.Equal("-,-,-", Show(fresh));
            fresh.Container.Load();
            Assert.Equal("wood4,stone2,-", Show(fresh));
            // After Load the container takes new items on top of the restored ones.
            Assert.True(fresh.Put(Knife));
            Assert.Equal(2, fresh.Count(Stone));
            var other = Stack(3, "chest");
            other.Container.Load();
            // A different uid has nothing saved, so it loads empty.
            Assert.Equal("-,-,-", Show(other));
        }

        [Fact]
        public void ItemsFindThingsAndRecipes()
        {
            var recipe = _items.Recipes[0];
            Assert.Same(_items.List[1], _items.Get(Stone));
            Assert.Null(_items.Get(Item.None));
            Assert.Null(_items.Get(new ThingType("gold")));
            // Recipes are looked up by ingredient: stone gives the knife recipe, while the knife,
            // which is only a result, gives none.
            Assert.Equal(new[] { recipe }, _items.GetRecipesFor(Stone));
            Assert.Empty(_items.GetRecipesFor(Knife));
            Assert.Empty(_items.GetRecipesFor(Item.None));
            Assert.Equal(new[] { recipe }, _items.RecipesByClass[RecipeClass.Weapons]);
            // The recipe's ingredients and result resolve to the same Item objects held in the
            // database list.
            Assert.Same(_items.List[2], recipe.Result.Item);
            Assert.Same(_items.List[0], recipe.Ingredients[0].Item);
        }

        [Fact]
        public void CraftingQueueCraftsOverTimeAndCancelReturnsIngredients()
        {
            var stack = Stack(6);
            var queue = new CraftingQueue(stack);
            queue.Enqueue(_items.Recipes[0], 2);
            // An immediate tick produces nothing; crafting takes real time to finish.
            queue.Tick();
            Assert.Equal(0, stack.Count(Knife));
            // Sleeps between ticks so that real time passes, with at most 100 × 25 ms = 2.5 s of
            // waiting.
            for (var i = 0; i < 100 && queue.Length > 0; i++)
            {
                Thread.Sleep(25);
                queue.Tick();
            }
            Assert.Equal(2, stack.Count(Knife));
            Assert.Null(queue.Current);
            queue.Enqueue(_items.Recipes[0], 3);
            // Cancelling the order for 3 knives puts back 3 × 2 = 6 wood and 3 × 1 = 3 stone, and
            // empties the queue.
            queue.Dequeue();
            Assert.Equal(new[] { 6, 3, 0 }, new[] { stack.Count(Wood), stack.Count(Stone), queue.Length });
        }
    }
}
