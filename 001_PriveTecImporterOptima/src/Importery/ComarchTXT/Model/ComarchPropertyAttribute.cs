/*
 * Tags a ComarchModel property with its 1-based column position, which the reflection lookups
 * match through LP.
 */
using System;

namespace PriveTec.ImporterOptima.Importery.ComarchTXT.Model
{
    public class ComarchPropertyAttribute : Attribute
    {
        public int LP { 
            get {
                return this.m_LP; 
            } 
        }

        private int m_LP = 0;
        public ComarchPropertyAttribute(int lp)
        {
            m_LP = lp;
        }
    }
}
