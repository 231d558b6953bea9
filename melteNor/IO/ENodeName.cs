/*
 * Exception whose message is always the fixed text "Invalid node name".
 */
using System;

namespace melteNor.IO
{
	public class ENodeName : Exception
	{
		public ENodeName()
			: base("Invalid node name")
		{ }
	}
}
