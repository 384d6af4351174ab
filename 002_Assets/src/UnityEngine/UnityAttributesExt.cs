/*
 * Declares a property attribute that stores a Type given at construction.
 */
using System;
using UnityEngine;

namespace UnityEngine
{
public static class UnityAttributesExt
{
	public class BitMaskAttribute : PropertyAttribute
	{
		public Type propType;

		public BitMaskAttribute( Type aType )
		{
			propType = aType;
		}
	}
}
}
