/*
 * Repeatable pseudo-random doubles in [0,1); getX and seed let a caller save and restore the
 * position in the sequence.
 */
using UnityEngine;

public class RNG : MonoBehaviour 
{
	double Xi = 1;
	double Xnorm = 1;
	
	public double rand()
	{
		// Linear congruential step mod 32768: from Xi = 1 it gives (25173 + 13849) % 32768 = 6254,
		// so rand returns about 0.1909.
		Xi = (25173 * Xi + 13849) % 32768;
		
		Xnorm = Xi/32768;
		return Xnorm;
	}
	
	public double Range(double a, double b)
	{
		return a + (b - a) * rand();
	}
	
	public void seed(double prevX)
	{
		Xi = prevX;
	}
	
	public double getX()
	{
		return Xi;
	}
	
	public double getXnorm()
	{
		return Xnorm;
	}
}
