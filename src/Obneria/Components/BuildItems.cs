/*
 * Answers questions about build-type things held in a backpack container's cells: whether there
 * are enough, whether enough are selected, which item they build, and how many cells hold them,
 * and it can use them up. Each method walks the container's cells again on every call. No state is
 * kept besides the container given to the constructor.
 */
using Backpack;

namespace Obneria.Components
{
    public class BuildItems
    {
        private readonly CellContainer _container;

        public BuildItems(CellContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Each non-empty cell holding a build thing adds one, each other non-empty cell subtracts
        /// one, and empty cells are ignored. The result is true only when build things outnumber
        /// the rest by at least two. For example, three build cells and one other cell give 2,
        /// which is true.
        /// </summary>
        public bool IsBuildItem()
        {
            int amount = 0;

            foreach (Cell cell in _container.Container.Cells)
            {
                if (cell.Thing != null)
                {
                    D.Log("use=", cell.Thing.Use);
                }

                if (cell.Thing != null)
                {
                    D.Log("use=", cell.Thing);
                }

                if (cell.Thing != null && cell.Thing.Use == ThingUse.Build)
                {
                    amount++;
                }

                if (cell.Thing != null && cell.Thing.Use != ThingUse.Build)
                {
                    amount--;
                }
            }

            D.Log("amount=", amount);
            return amount > 1;
        }

        /// <summary>
        /// Only cells that hold a build thing and are selected are counted, and at least two are
        /// needed.
        /// </summary>
        public bool IsComponentsSelected()
        {
            int amount = 0;

            foreach (Cell cell in _container.Container.Cells)
            {
                if (cell.Thing != null && cell.Thing.Use == ThingUse.Build && cell.Selected)
                {
                    amount++;
                }
            }

            return amount > 1;
        }

        /// <summary>
        /// Returns the build target of the first build thing in cell order without comparing it
        /// with the others. Returns an empty string when no cell holds a build thing.
        /// </summary>
        public string GetNameForBuild()
        {
            foreach (Cell cell in _container.Container.Cells)
            {
                if (cell.Thing != null && cell.Thing.Use == ThingUse.Build)
                {
                    return cell.Thing.ItemForBuild;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Takes one unit from every cell holding a build thing, however many units that cell
        /// holds.
        /// </summary>
        public void RemoveBuildItems()
        {
            foreach (Cell cell in _container.Container.Cells)
            {
                if (cell.Thing != null && cell.Thing.Use == ThingUse.Build)
                {
                    cell.Remove(1);
                }
            }
        }

        /// <summary>
        /// Counts cells, not units, so a stack of several build things counts as one.
        /// </summary>
        public int AmountBuildItems()
        {
            int count = 0;

            foreach (Cell cell in _container.Container.Cells)
            {
                if (cell.Thing != null && cell.Thing.Use == ThingUse.Build)
                {
                    count++;
                }
            }

            return count;
        }
    }
}
