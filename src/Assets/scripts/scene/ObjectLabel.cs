/*
 * A blocking text label that loads its texts from TextsManager and shows them on the object's own
 * TextMesh with the configured font and material.
 */
using UnityEngine;

namespace scene
{
    public class ObjectLabel : ObjectBlocking
    {
        public Font font;
        public Material material;
        public int fontSize = 0;

        public string textKey;
        public string group;
        public model.Texts textsValues;
        
        public override void UpdateData()
        {
            // The lookup runs for every key except the literal "EMPTY", which keeps whatever
            // textsValues already holds.
            if (textKey == null || !"EMPTY".Equals(textKey))
            {
                textsValues = TextsManager.getTexts(textKey);
            }

            StartLabels();
        }

        public virtual void StartLabels()
        {
            TextMesh textMesh = this.gameObject.GetComponent<TextMesh>();
            MeshRenderer mesh = this.gameObject.GetComponent<MeshRenderer>();
            textMesh.font = font;
            mesh.materials = new Material[] { material };
            if (textsValues != null && textsValues.getLines() != null && textsValues.getLines().Count > 0)
            {
                // Every stored line begins with a one-character type prefix, so Substring(1) shows
                // only the text of the first line.
                textMesh.text = textsValues.getLines()[0].Substring(1);
            }
        }

        public override void Disabled()
        { }

    }
}
