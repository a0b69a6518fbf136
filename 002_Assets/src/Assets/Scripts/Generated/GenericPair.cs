/*
 * Mutable two-value holder whose constructor sets A and B, both reassignable later.
 */
using UnityEngine;

public class GenericPair<T, U>
{
	public GenericPair(T A, U B)
	{
		this.A = A;
		this.B = B;
	}
	//---------------
	//- getter/setter
	public T A { get; set; }
	public U B { get; set; }
}
