/*
 * Mutable three-value holder whose constructor fills A, B and C, each reassignable afterwards.
 */
using UnityEngine;

public class GenericTriplet<T, U, V>
{
	public GenericTriplet(T A, U B, V C)
	{
		this.A = A;
		this.B = B;
		this.C = C;
	}
	//---------------
	//- getter/setter
	public T A { get; set; }
	public U B { get; set; }
	public V C { get; set; }
}
