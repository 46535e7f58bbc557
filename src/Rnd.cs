using UnityEngine;

/// <summary>
/// Random choices.
/// </summary>
public static class Rnd
{
	/// <summary>
	/// One of the two, each as likely.
	/// </summary>
	public static T Either<T>(T a, T b)
	{
		return Random.Range(0, 2) == 0 ? a : b;
	}
}
