using UnityEngine;

public static class SimulatedPhysicsHelper
{
	/// <summary>
	/// Calculates the uniform velocity.
	/// </summary>
	/// <returns>The velocity in distance/s.</returns>
	/// <param name="initialSpace">Initial space in World Units.</param>
	/// <param name="finalSpace">Final space in World Units.</param>
	/// <param name="time">Time in seconds.</param>
	public static float CalculateUniformVelocity(float initialSpace, float finalSpace, float time)
	{
		// The displacement is final minus initial. For example, 2 to 10 in 4 s gives 8 / 4 = 2
		// units/s.
		return CalculateUniformVelocity(finalSpace - initialSpace, time);
	}

	/// <summary>
	/// Calculates the uniform velocity.
	/// </summary>
	/// <returns>The velocity in distance/s.</returns>
	/// <param name="space">Space Traveled in World Units.</param>
	/// <param name="time">Time in seconds.</param>
	public static float CalculateUniformVelocity(float space, float time)
	{
		// Zero or negative time is rejected before dividing.
		if(time <= 0)
		{
			throw new System.ArgumentException("Valor inválido de tempo! Tem que ser maior que zero!", "time");
		}

		return space / time;
	}

	/// <summary>
	/// Calculates the final position based on a uniform velocity.
	/// </summary>
	/// <returns>The final position in World Units..</returns>
	/// <param name="initialSpace">Initial space in World Units.</param>
	/// <param name="velocity">Velocity in distance/s.</param>
	/// <param name="time">Time in seconds..</param>
	public static float CalculateUniformFinalPosition(float initialSpace, float velocity, float time)
	{
		// Zero time is allowed and simply returns initialSpace.
		if (time < 0)
		{
			throw new System.ArgumentException("Valor inválido de tempo! Tem que ser maior ou igual a zero!", "time");
		}

		return initialSpace + (velocity * time);
	}

	/// <summary>
	/// Calculates the time took to travel from initial space to final space with uniform velocity.
	/// </summary>
	/// <returns>The time in seconds.</returns>
	/// <param name="initialSpace">Initial space in World Units.</param>
	/// <param name="finalSpace">Final space in World Units.</param>
	/// <param name="velocity">Velocity in distance/s.</param>
	public static float CalculateUniformTime(float initialSpace, float finalSpace, float velocity)
	{
		return CalculateUniformTime(finalSpace - initialSpace, velocity);
	}

	/// <summary>
	/// Calculates the time took to travel a distance with uniform velocity.
	/// </summary>
	/// <returns>The time in seconds.</returns>
	/// <param name="distance">Travaled distance in World Units.</param>
	/// <param name="velocity">Velocity in distance/s.</param>
	public static float CalculateUniformTime(float distance, float velocity)
	{
		// There is no check here. A velocity of 0 gives ±Infinity, or NaN when the distance is
		// also 0.
		return distance / velocity;
	}

	/// <summary>
	/// Calculates the uniform variated velocity using the time equation.
	/// </summary>
	/// <returns>The uniform variated velocity in distance/s.</returns>
	/// <param name="initialSpace">Initial space in World Units.</param>
	/// <param name="finalSpace">Final space in World Units.</param>
	/// <param name="aceleration">Aceleration in distance per second squared.</param>
	/// <param name="time">Time in seconds.</param>
	public static float CalculateUniformVariatedVelocity(float initialSpace, float finalSpace, float aceleration, float time)
	{
		if (time <= 0)
		{
			throw new System.ArgumentException("Valor inválido de tempo! Tem que ser maior que zero!", "time");
		}

		// Solves s = s0 + v0·t + a·t²/2 for v0. For example, s0 0, s 10, a 2, t 2 gives (10 − 4) /
		// 2 = 3.
		return ((finalSpace - initialSpace) - (aceleration * (time * time) / 2)) / (time);
	}

	/// <summary>
	/// Calculates the uniform variated final position based on the velocity and aceleration.
	/// </summary>
	/// <returns>The final position in World Units.</returns>
	/// <param name="initialSpace">Initial space in World Units.</param>
	/// <param name="velocity">Velocity in distance/s.</param>
	/// <param name="aceleration">Aceleration in distance per second squared.</param>
	/// <param name="time">Time in seconds.</param>
	public static float CalculateUniformVariatedFinalPosition(float initialSpace, float velocity, float aceleration, float time)
	{
		if(time < 0)
		{
			throw new System.ArgumentException("Valor inválido de tempo! Tem que ser maior ou igual a zero!", "time");
		}

		// For example, 0 + 3·2 + 2·4/2 = 10.
		return initialSpace + (velocity * time) + (aceleration * (time * time) / 2);
	}

	/// <summary>
	/// Calculates the uniform variated actual velocity.
	/// </summary>
	/// <returns>The actual velocity at the specified time.</returns>
	/// <param name="initialVelocity">Initial velocity in distance/s.</param>
	/// <param name="aceleration">Aceleration in distance per second squared.</param>
	/// <param name="time">Time in seconds.</param>
	public static float CalculateUniformVariatedActualVelocity(float initialVelocity, float aceleration, float time)
	{
		// For example, 3 + 2·2 = 7.
		return initialVelocity + (aceleration * time);
	}

	/// <summary>
	/// Calculates the uniform variated acceleration.
	/// </summary>
	/// <returns>The acceleration in distance per second squared.</returns>
	/// <param name="initialVelocity">Initial velocity in distance/s.</param>
	/// <param name="finalVelocity">Final velocity in distance/s.</param>
	/// <param name="time">Time in seconds.</param>
	public static float CalculateUniformVariatedAcceleration(float initialVelocity, float finalVelocity, float time)
	{
		// There is no time check. For example, (7 − 3) / 2 = 2, and t = 0 gives ±Infinity or NaN.
		return (finalVelocity - initialVelocity) / time;
	}

	/// <summary>
	/// Calculates the variated time using the final velocity, acceleration and the two positions.
	/// </summary>
	/// <returns>The time in seconds.</returns>
	/// <param name="intialSpace">Initial space in World Units.</param>
	/// <param name="finalSpace">Final space in World Units.</param>
	/// <param name="initialVelocity">Initial velocity in distance/s.</param>
	/// <param name="aceleration">Aceleration in distance per second squared.</param>
	public static float CalculateUniformVariatedTime(float intialSpace,float finalSpace,float initialVelocity, float aceleration)
	{
		// Solves a·t² + 2·v0·t + 2·(s0 − s) = 0, which is the position equation doubled, taking
		// the +√ root, the first arrival.
		float a = aceleration;
		float p = 2 * initialVelocity;
		float s = (2 * intialSpace) - (2 * finalSpace);
		// A negative discriminant makes Sqrt return NaN. An acceleration of 0 divides by zero.
		float discriminant = (p * p) - (4 * a * s);
		float t = ((-p + Mathf.Sqrt(discriminant)) / (2 * a));
		return t;
	}

	/// <summary>
	/// Calculate the initial velocity using Torricelli's equation.
	/// </summary>
	/// <returns>The initial velocity in distance/s. If a spaceDislocation value is negative the return value will be negative too!</returns>
	/// <param name="finalVelocity">Final velocity in distance/s.</param>
	/// <param name="acceleration">Acceleration in distance per second squared.</param>
	/// <param name="spaceDislocation">Space dislocation in World Units.</param>
	public static float CalculateStartVelocityTorricelli(float finalVelocity, float acceleration, float spaceDislocation)
	{
		// After this call spaceDislocation holds |Δs|, and the sign is applied to the result.
		int signal = AdjustDislocationAndGetSignal(ref spaceDislocation);

		// v0 = √(v² − 2·a·|Δs|). For example, v 10, a 2, Δs 16 gives √36 = 6, and Δs −16 gives −6.
		// A negative radicand gives NaN.
		return Mathf.Sqrt((Mathf.Pow(finalVelocity, 2)) - (2 * acceleration * Mathf.Abs(spaceDislocation))) * signal;
	}

	/// <summary>
	/// Calculate the final velocity using Torricelli's equation.
	/// </summary>
	/// <returns>The final velocity in distance/s. If a spaceDislocation value is negative the return value will be negative too!</returns>
	/// <param name="startVelocity">Start velocity in distance/s.</param>
	/// <param name="acceleration">Acceleration in distance per second squared.</param>
	/// <param name="spaceDislocation">Space dislocation in World Units.</param>
	public static float CalculateFinalVelocityTorricelli(float startVelocity, float acceleration, float spaceDislocation)
	{
		int signal = AdjustDislocationAndGetSignal(ref spaceDislocation);

		// The displacement is already absolute here. For example, v0 6, a 2, Δs 16 gives √100 =
		// 10.
		return Mathf.Sqrt((Mathf.Pow(startVelocity, 2)) + (2 * acceleration * spaceDislocation)) * signal;
	}

	/// <summary>
	/// Calculates the time with a known velocity.
	/// </summary>
	/// <returns>The time in seconds.</returns>
	/// <param name="startVelocity">Start velocity in distance/s.</param>
	/// <param name="finalVelocity">Final velocity in distance/s.</param>
	/// <param name="acceleration">Acceleration in distance per second squared.</param>
	public static float CalculateTimeWithVelocityAndAcceleration(float startVelocity, float finalVelocity, float acceleration)
	{
		// For example, (10 − 6) / 2 = 2 s. An acceleration of 0 gives ±Infinity or NaN.
		return (finalVelocity - startVelocity) / acceleration;
	}

	private static int AdjustDislocationAndGetSignal(ref float spaceDislocation)
	{
		// A displacement of zero counts as positive.
		int signal = spaceDislocation < 0 ? -1 : 1;

		spaceDislocation = Mathf.Abs(spaceDislocation);
		return signal;
	}
}
