/*
 * Marker attribute with no members, for classes, methods and structs.
 */
using System;

namespace Gamelogic.Grids
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Struct)]
	public sealed class ExperimentalAttribute : Attribute
	{}
}
