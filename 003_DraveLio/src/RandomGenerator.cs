using System;

/// <summary>
/// Seeded random numbers for a battle: the same seed gives the same sequence.
/// </summary>
public class RandomGenerator
{
	private Random m_cRandom;

	public RandomGenerator()
	{
		m_cRandom = new Random();
	}

	/// <summary>
	/// Restarts the sequence from the seed (the float part is kept for the callers' signature and
	/// adds its whole part to the seed).
	/// </summary>
	public void setSeedRandom(float _fSeedAdd, int _nSeed)
	{
		m_cRandom = new Random(unchecked(_nSeed + (int)_fSeedAdd));
	}

	public Random getRandom()
	{
		return m_cRandom;
	}

	/// <summary>
	/// A non-negative random integer.
	/// </summary>
	public int GetIntValue()
	{
		return m_cRandom.Next();
	}

	/// <summary>A non-negative random integer from the given source (a shared one when null).</summary>
	public static int GetIntValue(Random _cRandom)
	{
		return (_cRandom ?? s_cShared).Next();
	}

	/// <summary>A random integer from _nMin up to but not including _nMax, from the given source (a shared one when null).</summary>
	public static int GetIntValue(Random _cRandom, int _nMin, int _nMax)
	{
		if (_nMax <= _nMin)
			return _nMin;
		return (_cRandom ?? s_cShared).Next(_nMin, _nMax);
	}

	private static readonly Random s_cShared = new Random();

	/// <summary>
	/// A random integer from _nMin up to but not including _nMax.
	/// </summary>
	public int GetIntRangeValue(int _nMin, int _nMax)
	{
		return GetIntValue(m_cRandom, _nMin, _nMax);
	}
}
