/*
 * Adds a Vector3 field, m_targetPos, to the partial class UISelectHeroSetModelPos.
 */
using UnityEngine;

namespace OMH2
{
    partial class UISelectHeroSetModelPos
    {
        Vector3 m_targetPos;
    }
}
