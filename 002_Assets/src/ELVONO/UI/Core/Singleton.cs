/*
 * Keeps one lazily built instance of a reference type per T and hands back that same object until
 * Destroy clears it.
 */
using System;
using UnityEngine;

namespace ELVONO.UI.Core
{
    public static class Singleton<T> where T : class
	{
        private static T m_instance;//create a static instance of this class type.
        //returns instance of T class.
		public static T instance
		{
			get
			{   
				return Create();
			}
		}
        //create a new instance of a class and set it to Instance variable.
        //if Instance already exists, return the existing copy.
		public static T Create()
		{
			if(m_instance == null)
			{
				// Passing true allows a non-public parameterless constructor, so types with
				// private constructors work; a type without any parameterless constructor makes
				// this call throw.
				m_instance = (T)Activator.CreateInstance(typeof(T),true);
			}
			
			return m_instance;
		}
        //Destroy current copy of class type T.
		public static void Destroy()
		{
			m_instance = null;
		}
	}
}
