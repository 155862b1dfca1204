/*
 * Attribute that takes a type argument and keeps nothing from it.
 */
using System;


public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
	{
	}
}
