/*
 * Classifies an objective as immersion, dry or both from the first letter of a cached string, and
 * exposes the result as three flags. A combination objective reports true for Imm, Dry and Combi
 * alike. Every flag read re-evaluates the cached value through Current.
 */
using System;

namespace VelmeTro.Embedded
{

	internal class InternalObjectiveImmDryMode : ObjectiveImmDryMode
	{
        internal enum ImmDryType
        {
            UNDEF = 0,
            IMM = 1,
            DRY = 2,
            COMBI = 3
        }

        protected Cached cached;

         internal InternalObjectiveImmDryMode( Cached cached)
        {
            this.cached = cached;
        }

        /// <summary>
        /// The trimmed, upper-cased first letter decides the type. 'D' means dry; G, I, O and W
        /// mean immersion; C, E, H, J, P and X mean combination. A null cache, a null or blank
        /// value, or any other letter gives UNDEF. For example, " w" becomes "W", which gives IMM.
        /// </summary>
        protected ImmDryType Current 
        { 
            get
            {
                if (cached == null)
                    return ImmDryType.UNDEF;
                if (cached.Value == null)
                    return ImmDryType.UNDEF;
                string value = cached.Value.Trim().ToUpper();
                if (value.Length == 0)
                    return ImmDryType.UNDEF;
                switch(value[0])
                {
                    case 'D':
                        return ImmDryType.DRY;
                    case 'G':
                    case 'I':
                    case 'O':
                    case 'W':
                        return ImmDryType.IMM;
                    case 'C':
                    case 'E':
                    case 'H':
                    case 'J':
                    case 'P':
                    case 'X':
                        return ImmDryType.COMBI;
                    default:
                        return ImmDryType.UNDEF;
                }
            }  
        }

        public bool Imm 
        {
            get
            {
                // Combination objectives count as immersion too.
                return Current == ImmDryType.IMM || Current == ImmDryType.COMBI;
            }
        }

        public bool Dry 
        {
            get
            {
                // Combination objectives count as dry too.
                return Current == ImmDryType.DRY || Current == ImmDryType.COMBI;
            }
        }

        public bool Combi 
        {
            get
            {
                return Current == ImmDryType.COMBI;
            }
        }
	}
}
