using System;

namespace QuadaTix.Framework
{
	/// <summary>
	/// The game's one source of random numbers.
	/// </summary>
	public class RandomGenerator : Singleton<RandomGenerator>, IRandomGenerator
	{
		private readonly Random _random = new Random();

		public int Next()
		{
			return _random.Next();
		}

		public int Next(int max)
		{
			return _random.Next(max);
		}

		/// <summary>
		/// max is exclusive.
		/// </summary>
		public int Next(int min, int max)
		{
			return _random.Next(min, max);
		}

		public float NextFloat(float min, float max)
		{
			return min + (float)_random.NextDouble() * (max - min);
		}

		/// <summary>
		/// A non-negative random int.
		/// </summary>
		public int GenerateRandomSeed()
		{
			return _random.Next();
		}
	}
}
