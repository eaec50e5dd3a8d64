// Stand-in for the Unify-wiki ExposeProperty editor script: a marker attribute that shows a property in the inspector.
using System;

[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
}
