using UnityEngine;

/// <summary>
/// Smooth random value in -1..1, with each instance starting at its own random seed.
/// </summary>
internal class Noise
{
	private float speed; 
	private Vector2 seed;

	public Noise(float speed)
	{
		// Vector2(Random.value, Random.value) returns a 2D vector filled with random values.
		// Seed is the location from where we will begin generating values.
		seed = new Vector2(Random.value, Random.value);
		this.speed = speed;
	}

	// Each time we call it, value will get augmented with the speed and the time between the estimations.
	// All that is gonna return some kind of noise.
	public float Update()
	{
		// Moves the seed diagonally by speed per second, so the output changes at the same rate at
		// any frame rate.
		seed += Vector2.one * speed * Time.deltaTime;

		// Maps PerlinNoise's roughly 0..1 output to -1..1; e.g. 0.75 becomes 0.5.
		return Mathf.PerlinNoise(seed.x, seed.y) * 2 - 1;
	}
}
