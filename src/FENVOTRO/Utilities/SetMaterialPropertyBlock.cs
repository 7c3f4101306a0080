/*
 * Pushes a color or float shader property onto a list of renderers through one shared
 * MaterialPropertyBlock, so per-renderer values change without assigning materials. SetColor and
 * SetFloat each do nothing unless their hasColorParam or hasFloatParam flag is set, and they fit
 * the signatures of the color and float events. FindAllRenderersInObject fills the list from this
 * object's hierarchy, and ResetPropertyBlocks clears the overrides.
 */
using UnityEngine;
using FENVOTRO.Utilities;

namespace FENVOTRO.Utilities
{
    public class SetMaterialPropertyBlock : MonoBehaviour
    {
        public Renderer[] renderers;
        public bool hasColorParam;
        public bool hasFloatParam;
        [ShowIf("hasColorParam", true, true)]
        public string colorParam = "_Color";
        [ShowIf("hasFloatParam", true, true)]
        public string floatParam = "_Emission";

        /// <summary>
        /// Reused scratch block. It is created in Awake and also on demand in each method, so a
        /// call that arrives before Awake still works.
        /// </summary>
        private MaterialPropertyBlock m_materialPropertyBlock;

        private void Awake()
        {
            m_materialPropertyBlock = new MaterialPropertyBlock();
        }

        public void SetColor(UnityEngine.Color newColor)
        {
            if (hasColorParam == false) return;
            if (m_materialPropertyBlock == null) m_materialPropertyBlock = new MaterialPropertyBlock();

            for (int i = renderers.Length - 1; i >= 0; i--)
            {
                // Reads the renderer's existing block first, so other properties already set on it
                // survive and only colorParam is overwritten.
                renderers[i].GetPropertyBlock(m_materialPropertyBlock);
                m_materialPropertyBlock.SetColor(colorParam, newColor);
                renderers[i].SetPropertyBlock(m_materialPropertyBlock);
            }
        }

        public void SetFloat(float newFloat)
        {
            if (hasFloatParam == false) return;
            if(m_materialPropertyBlock == null) m_materialPropertyBlock = new MaterialPropertyBlock();

            for(int i = renderers.Length - 1; i >= 0; i--)
            {
                // Same read-modify-write as SetColor, overwriting only floatParam.
                renderers[i].GetPropertyBlock(m_materialPropertyBlock);
                m_materialPropertyBlock.SetFloat(floatParam, newFloat);
                renderers[i].SetPropertyBlock(m_materialPropertyBlock);
            }
        }

        public void FindAllRenderersInObject()
        {
            // GetComponentsInChildren includes renderers on this object itself as well as its
            // children.
            renderers = gameObject.GetComponentsInChildren<Renderer>();
        }

        public void ResetPropertyBlocks()
        {
            if (m_materialPropertyBlock == null) m_materialPropertyBlock = new MaterialPropertyBlock();

            for (int i = renderers.Length - 1; i >= 0; i--)
            {
                renderers[i].GetPropertyBlock(m_materialPropertyBlock);
                // Clear empties the block, so writing it back removes every per-renderer override
                // on that renderer.
                m_materialPropertyBlock.Clear();
                renderers[i].SetPropertyBlock(m_materialPropertyBlock);
            }
        }
    }
}
