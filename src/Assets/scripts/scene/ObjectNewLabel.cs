/*
 * Puts a block's texts on up to four faces of the block, one child TextMesh per line per face.
 * Each line takes a vertical slot whose size depends on its type: "T" lines weigh 2 and all others
 * weigh 1. An optional bottom band holds the "press to continue" caption and a step counter. After
 * StartLabels has built the children, getBestTitleSize and getBestDescSize search for the
 * character sizes that fit, and setCharSize applies them. These methods find labels by child
 * order, so they depend on StartLabels creating all faces of a line one after another.
 */
using UnityEngine;

namespace scene
{
    public class ObjectNewLabel : ObjectLabel
    {
        /// <summary>
        /// Text may use only 90% of the block's width and depth; CHAR_SIZE_DELTA is the step of the
        /// size search, and LABEL_GAP lifts each label just off its face.
        /// </summary>
        private static readonly float BOUNDS_GAP_RATIO = 0.9f;
        private static readonly float CHAR_SIZE_DELTA = 0.01f;
        private static readonly float LABEL_GAP = 0.01f;

        /// <summary>
        /// The number of sides where texts are visible
        /// </summary>
        public EObjectLabelSides sides = EObjectLabelSides.ONE;

        /// <summary>
        /// False: Top view, True: Side view
        /// </summary>
        public bool baseIsRotated = false;
        
        /// <summary>
        /// totalRelHeight is the sum of all line weights, and sumRelHeight is the share of the
        /// height already used by earlier lines; together they place each line's slot.
        /// </summary>
        private float totalRelHeight;
        
        private float sumRelHeight;
        
        private int sidesCount;
        
        private float getRelHeight(string type)
        {
            return "T".Equals(type) ? 2f : 1f;
        }

        public override void StartLabels()
        {
            if (textsValues == null || textsValues.getLines() == null)
            {
                return;
            }

            // sidesCount is the number of labels made per line, which findTextMesh uses to map a
            // line to its children.
            if (sides == EObjectLabelSides.ALL) {
                sidesCount = 4;
            } else if (sides == EObjectLabelSides.ONE) {
                sidesCount = 1;
            } else if (sides == EObjectLabelSides.FRONT_BACK || sides == EObjectLabelSides.FRONT_BACK_REVERSE) {
                sidesCount = 2;
            }

            //Calcular tamanho total
            foreach (string label in textsValues.getLines())
            {
                string type = label.Substring(0, 1);
                totalRelHeight += getRelHeight(type);
            }

            //Deixar 20% de altura exclusivo para mostrar a mensagem "Clique para continuar"
            if (textsValues.isShowPressToContinue())
            {
                // E.g. weights T, D, D sum to 4 and become 4.8, so the lines fill 4/4.8 ≈ 83% of
                // the height from the top and leave the bottom band free for the caption.
                totalRelHeight = totalRelHeight * 1.2f;
            }

            for (int i = 0; i < textsValues.getLines().Count; i++)
            {
                addLabelInAllSides(i, null);
            }

            if (textsValues.isShowPressToContinue())
            {
                // Caption labels carry their own prefix: "L" puts the caption on the left, and the
                // step counter's "R" puts it on the right.
                addLabelInAllSides(0, "L" + TextsManager.getTexts("PRESS_TO_CONTINUE").getLines()[0].Substring(1));
                addLabelInAllSides(0, "R" + textsValues.getCurrentStep() + "/" + textsValues.getMaxStep());
            }
        }

        private void addLabelInAllSides(int lineIndex, string info)
        {
            // Faces are created in the order 1, 2, 3, 4: face 1 always, faces 2 and 4 only for
            // ALL, and face 3 for FRONT_BACK, FRONT_BACK_REVERSE and ALL.
            createNewLabel(1, lineIndex, info, false);
            if (sides == EObjectLabelSides.ALL)
            {
                createNewLabel(2, lineIndex, info, false);
            }

            if (sides == EObjectLabelSides.FRONT_BACK || sides == EObjectLabelSides.FRONT_BACK_REVERSE || sides == EObjectLabelSides.ALL)
            {
                bool reverse = sides == EObjectLabelSides.FRONT_BACK_REVERSE;
                createNewLabel(3, lineIndex, info, reverse);
            }

            if (sides == EObjectLabelSides.ALL)
            {
                createNewLabel(4, lineIndex, info, false);
            }
        }

        private GameObject createNewLabel(int side, int lineIndex, string info, bool reverse)
        {
            string text = string.Empty;
            float relHeight = 0;
            bool left = false;

            //Verifica se é uma mensagem de informação do tipo (Clique para continuar ou Mecânicas atuais)
            if (info != null)
            {
                left = "L".Equals(info.Substring(0, 1));
                text = info.Substring(1);
            }
            else
            {
                string line = textsValues.getLines()[lineIndex];
                if (line == null || string.Empty.Equals(line))
                {
                    return null;
                }

                text = line.Substring(1);
                relHeight = getRelHeight(line.Substring(0, 1)) / totalRelHeight;
            }

            // Later faces of the same line first undo the advance made by the previous face, so
            // every face puts that line in the same slot.
            if (side > 1)
            {
                sumRelHeight -= relHeight;
            }

            Vector3 scale = this.gameObject.transform.lossyScale;
            Vector3 position = this.gameObject.transform.position;
            int layer = this.gameObject.layer; 

            GameObject labelObj = new GameObject();
            labelObj.layer = layer;
            TextMesh textMesh = labelObj.AddComponent<TextMesh>();
            MeshRenderer mesh = labelObj.GetComponent<MeshRenderer>();
            textMesh.lineSpacing = 1f;
            textMesh.font = font;
            textMesh.characterSize = 0.15f;
            mesh.materials = new Material[] { material };
            textMesh.text = text;
            textMesh.fontSize = fontSize;
            textMesh.anchor = TextAnchor.MiddleCenter;
            textMesh.alignment = TextAlignment.Center;
            labelObj.transform.localScale = new Vector3(1, 1, 1);
            labelObj.transform.Rotate(90, 0f, 0f, Space.World); //Paralelo ao chão

            //Calculo do X que segue o tamanho total do texto a ser exibido
            float posX = position.x;
            // Width is read from the rendered text so that a caption can be flush with the left or
            // right edge of the 90% area.
            float width = mesh.bounds.size.x;
            if (info != null)
            {
                if (left)
                {
                    posX += (-scale.x * BOUNDS_GAP_RATIO / 2f) + (width / 2f);
                }
                else
                {
                    posX += (scale.x * BOUNDS_GAP_RATIO / 2f) - (width / 2f);
                }
            }

            //Calculo do Z que respeita o sequenciamento das descrições que um texto possui
            float totalHeight = scale.z * BOUNDS_GAP_RATIO;
            float posZ = position.z + ((totalHeight) * 0.5f);
            // The top of the text area is position.z + 0.45 × scale.z, and each line is centred in
            // its slot; e.g. with scale.z 10 and a first line of weight 0.5, posZ is z + 4.5 −
            // 0.25 × 9 = z + 2.25.
            posZ -= (sumRelHeight + (relHeight / 2f)) * totalHeight;
            if (info != null)
            {
                // Captions are placed at 40% of the text height below the centre, e.g. z − 3.6
                // when that height is 9, which falls inside the reserved bottom band.
                posZ = position.z - (totalHeight * 0.4f);
            }

            if (side == 1)
            {
                // Face 1 lies on top of the block; when baseIsRotated is set, the block's z scale
                // counts as its height.
                labelObj.transform.position = new Vector3(posX, position.y + (baseIsRotated ? scale.z : scale.y) / 2f + LABEL_GAP, posZ);
            }
            else if (side == 2)
            {
                // Faces 2 and 4 sit on the +x and −x faces and face 3 sits below the block, each
                // turned about the world Y axis to face outward.
                labelObj.transform.position = new Vector3(posX + (!baseIsRotated ? scale.x : scale.z) / 2f + LABEL_GAP, position.y, posZ);
                labelObj.transform.Rotate(0f, -90, 0f, Space.World);
            }
            else if (side == 3)
            {
                labelObj.transform.position = new Vector3(posX, position.y - (baseIsRotated ? scale.z : scale.y) / 2f - LABEL_GAP, posZ);
                labelObj.transform.Rotate(0f, 180, 0f, Space.World);
            }
            else if (side == 4)
            {
                labelObj.transform.position = new Vector3(posX - (!baseIsRotated ? scale.x : scale.z) / 2f - LABEL_GAP, position.y, posZ);
                labelObj.transform.Rotate(0f, 90f, 0f, Space.World);
            }

            if (reverse)
            {
                labelObj.transform.Rotate(0f, 0f, 180f, Space.World);
            }

            // Assigning the parent after placement keeps the world pose that was just computed.
            labelObj.transform.parent = this.gameObject.transform;

            if (info == null)
            {
                sumRelHeight += relHeight;
            }

            return labelObj;
        }

        public float getBestTitleSize()
        {
            return getBestSize("T");
        }

        public float getBestDescSize()
        {
            return getBestSize("D");
        }

        private float getBestSize(string type)
        {
            // Returns float.MaxValue when no line of this type gives a positive size; otherwise it
            // returns the smallest fitting size, so every line of the type fits.
            float size = float.MaxValue;
            if (textsValues != null && textsValues.getLines() != null)
            {
                for (int i = 0; i < textsValues.getLines().Count; i++)
                {
                    string line = textsValues.getLines()[i];
                    string lineType = line.Substring(0, 1);
                    string text = line.Substring(1);
                    if (type.Equals(lineType))
                    {
                        float tempSize = getBestCharSize(text, lineType, i);
                        if (tempSize > 0 && tempSize < size)
                        {
                            size = tempSize;
                        }
                    }
                }
            }

            return size;
        }

        private TextMesh findTextMesh(int lineIndex)
        {
            // Only children with a TextMesh are counted, so other children do not shift the
            // line-to-label mapping.
            int count = 0;
            for (int i = 0; i < this.transform.childCount; i++)
            {
                GameObject obj = this.transform.GetChild(i).gameObject;

                TextMesh textMesh = obj.GetComponent<TextMesh>();
                if (textMesh != null)
                {
                    if (count == lineIndex)
                    {
                        return textMesh;
                    }

                    count++;
                }
            }

            return null;
        }

        private float getBestCharSize(string text, string type, int lineIndex)
        {
            // Index lineIndex × sidesCount selects the face-1 label of the line; that label lies
            // flat, so its height shows up on the bounds' z axis.
            TextMesh textMesh = findTextMesh(lineIndex * sidesCount);
            if (textMesh == null)
            {
                return 0;
            }

            float relHeight = getRelHeight(type) / totalRelHeight;
            GameObject obj = textMesh.gameObject;
            MeshRenderer mesh = obj.GetComponent<MeshRenderer>();
            Transform block = obj.transform.parent;
            Renderer renderer = block.GetComponent<Renderer>();
            Vector3 blockScale = Vector3.zero;

            if (renderer != null)
            {
                blockScale = renderer.bounds.size;
            }
            else
            {
                blockScale = block.lossyScale;
            }

            float oldSize = textMesh.characterSize;
            float size = oldSize;
            int direction = 0;
            bool directionUp = false;
            while (true)
            {
                float width = mesh.bounds.size.x;
                float height = mesh.bounds.size.z;
                float maxWidth = blockScale.x * BOUNDS_GAP_RATIO;
                float maxHeight = blockScale.z * BOUNDS_GAP_RATIO * relHeight;

                // The first pass sets the search direction: a label that fits grows by 0.01 until
                // it stops fitting and then steps back, and a label that does not fit shrinks
                // until it fits. E.g. 0.15 fits, 0.16 fits, 0.17 fails, so the result is 0.16.
                bool fail = width > maxWidth || height > maxHeight;

                if (direction == 0)
                {
                    directionUp = fail;
                }
                else if (directionUp != fail)
                {
                    if (fail)
                    {
                        size -= CHAR_SIZE_DELTA;
                    }
                    break;
                }

                size += fail ? -(CHAR_SIZE_DELTA) : CHAR_SIZE_DELTA;
                textMesh.characterSize = size;
                direction++;
            }

            // Only the search result is returned; the label keeps its old size until setCharSize
            // runs.
            textMesh.characterSize = oldSize;

            return size;
        }

        public void setCharSize(float titleSize, float descSize)
        {
            if (textsValues == null || textsValues.getLines() == null)
            {
                return;
            }

            int lineCount = textsValues.getLines().Count;
            // Child i belongs to line i / sidesCount, so caption labels after the line labels are
            // never resized, and lines of types other than "T" and "D" keep their size.
            for (int i = 0; i < lineCount * sidesCount; i++)
            {
                TextMesh textMesh = findTextMesh(i);
                if (textMesh == null)
                {
                    continue;
                }

                if (textMesh != null)
                {
                    string line = textsValues.getLines()[i / sidesCount];
                    string lineType = line.Substring(0, 1);
                    if ("T".Equals(lineType) && titleSize > 0)
                    {
                        textMesh.characterSize = titleSize;
                    }
                    else if ("D".Equals(lineType) && descSize > 0)
                    {
                        textMesh.characterSize = descSize;
                    }
                }
            }
        }

        /// <summary>
        /// Only the texts are replaced and no label is built here; UpdateData would reload them
        /// from textKey unless the key is "EMPTY".
        /// </summary>
        public void setText(string text)
        {
            textsValues = new model.Texts();
            textsValues.addTitle(text);
        }

    }
}
