/*
 * Plain list of named values and functions, used as the base for the built-in table and for
 * collected variables.
 */
using System.Collections.Generic;

namespace ObbeNex
{
    namespace Base
    {
        namespace Formel
        {
            public class CVarFctTabelle : List<CBaseFormelIdentifier>
            {
                public CVarFctTabelle()
                {
                }
            }
        }

    }
}
