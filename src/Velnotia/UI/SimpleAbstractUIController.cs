/*
 * A concrete AbstractUIController that adds no members or behaviour.
 */
using UnityEngine;

namespace Velnotia.UI
{
    public class SimpleAbstractUIController : AbstractUIController
    {
        
    }
}
