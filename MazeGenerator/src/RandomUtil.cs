/*
 * Wraps a seeded or shared System.Random with picking helpers for positions, directions, numbers
 * and shuffles.
 */
using GrapeCity.Competition.Maze.Engine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.Competition.Maze.Generators
{
	internal class RandomUtil
	{
		readonly System.Random rnd = null;

		internal RandomUtil(int seed)
		{
			rnd = new Random(seed);
		}

		internal RandomUtil(Random random)
		{
			rnd = random;
		}

		internal IPosition NextPosition(IPosition[] list)
		{
			if (list == null)
				return null;

			// A one-element list returns without drawing a number, so it does not advance the
			// random sequence. An empty list reaches rnd.Next(0, 0), which returns 0, and indexing
			// then throws.
			if (list.Length == 1)
				return list[0];

			int index = rnd.Next(0, list.Length);
			return list[index];
		}

		internal Position NextPosition(IList<Position> list)
		{
			// A null list gives Position.Zero, unlike the array overload above, which gives null.
			if (list == null)
				return Position.Zero;

			if (list.Count == 1)
				return list[0];

			int index = rnd.Next(0, list.Count);
			return list[index];
		}

		internal Direction NextDirection(Direction[] list)
		{
			if (list == null)
				return Direction.None;

			if (list.Length == 1)
				return list[0];

			int index = rnd.Next(0, list.Length);
			return list[index];
		}

		internal Direction NextDirection()
		{
			int index = rnd.Next(0, 4);
			return (Direction)index;
		}

		internal int Next(int[] list)
		{
			return list[rnd.Next(0, list.Length)];
		}

		internal int Next(int min, int max)
		{
			return rnd.Next(min, max);
		}

		internal int Next()
		{
			return rnd.Next();
		}

		/// <summary>
		/// Next(1, 100) yields 1..99, and 51..99 is 49 of the 99 values, so true comes up just
		/// under half the time.
		/// </summary>
		internal bool NextBoolean()
		{
			return rnd.Next(1, 100) > 50 ? true : false;
		}

		internal T[] RandomArray<T>(T[] array)
		{
			// Draws indexes until every index 0..n-1 has been seen once, dropping repeats, which
			// gives a permutation of the array. An empty array returns an empty one.
			List<int> searched = new List<int>();
			while (searched.Count < array.Length)
			{
				int pos = rnd.Next(0, array.Length);
				if (!searched.Contains(pos))
					searched.Add(pos);
			}

			return searched.Select(i => array[i]).ToArray();
		}
	}
}
