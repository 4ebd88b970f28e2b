/*
 * Caches one Container per settings Uid, so every cell or stack manager built with the same Uid
 * shares the same cells and listeners. For a Uid already in the cache, the Size of a later request
 * is ignored.
 */
using System.Collections.Generic;

namespace Backpack
{
	public class ContainersFactory
	{
		private readonly Items _database;
		private readonly Dictionary<string, Container> _containers = new Dictionary<string, Container>();

		public ContainersFactory(Items database)
		{
			_database = database;
		}

		public Container Container(Container.Settings settings)
		{
			if (!_containers.ContainsKey(settings.Uid))
			{
				_containers[settings.Uid] = new Container(settings);
			}
			return _containers[settings.Uid];
		}

		public CellContainer Cell(Container.Settings settings)
		{
			return new CellContainer(Container(settings), _database);
		}

		public StackContainer Stack(Container.Settings settings)
		{
			return new StackContainer(Container(settings), _database);
		}
	}
}
