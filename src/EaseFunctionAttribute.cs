/*
 * Marks a method with the EaseType it implements; only methods can carry it.
 */
using System;

[AttributeUsage(AttributeTargets.Method)]
public class EaseFunctionAttribute : Attribute
{
	public EaseType Type;
}
