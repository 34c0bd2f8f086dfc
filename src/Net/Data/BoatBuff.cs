/*
 * Boat buff record whose equality ignores Times. Equals and GetHashCode both use only Type and
 * Value, so equal buffs hash alike and the type works as a dictionary or set key.
 */
using System;

namespace Net.Data
{
	public class BoatBuff : IEquatable<object>
	{
		public BoatBuff ()
		{
		}

        public int Times{get;set;}

        public int Type{get;set;}

        public int Value{get;set;}

        public override bool Equals (object obj)
        {
            var temp = obj as BoatBuff;

            // Null, or any object that is not a BoatBuff, is unequal.
            if (temp == null)
            {
                return false;
            }
            else
            {
                return Type == temp.Type && Value == temp.Value;
            }
        }

        /// <summary>
        /// Combines Type and Value, matching Equals.
        /// </summary>
        public override int GetHashCode ()
        {
            // Example: Type 2 and Value 5 give 794 ^ 5 = 799. The unchecked keyword lets a large
            // Type wrap instead of throwing.
            return unchecked (Type * 397) ^ Value;
        }
    }
}
