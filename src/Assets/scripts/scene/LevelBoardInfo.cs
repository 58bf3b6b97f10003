/*
 * Drives an instruction board for a level. Start fills the child texts from textKey. Show and Hide
 * move the board between the dynamic and hidden layers. Showing it places hand pointers on board
 * cells given by addArrowColRow. The hands are a fixed pool of four scene objects: a free hand
 * sits on the hidden layer with an empty tag, and it is claimed by tagging it with its cell. The
 * start and end events are matched against incoming events through equalsEvent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using model;

namespace scene
{
	public class LevelBoardInfo : MonoBehaviour
	{
		private static readonly string[] HAND_NAMES = { "Hand1", "Hand2", "Hand3", "Hand4" };
		
		public string textKey;
		public GameEvent startEvent;
		public int newStatusId;

		public GameEvent endEvent;

		private bool handsWithParent;
		private bool loaded;
		private bool shown;
		private bool visible;//refers for visibility
		
		//used para dinamicamente construir as instrucoes e destacar os componentes do levels
		private List<string> arrowsColsRows = new List<string>();

		public void Start ()
		{
			//dando Start no TextMesh pq no adicionei no TextsManager.getManager().textsPosToList.Add(this) no Awake
			if(textKey == null || string.Empty.Equals(textKey) || loaded) 
			{
				return;
			}
			
			loaded = true;
			
			// Text wraps at 1.1 times the board's x scale; for example, a scale of 4 gives 4.4.
			float maxWidth = transform.localScale.x * 1.1f;
			Texts texts = TextsManager.getTexts(textKey);

			for(int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				
				if("Text".Equals(child.name))
				{
					Object3DText object3DText = child.GetComponent<Object3DText>();

					object3DText.maxWidth = maxWidth;
					object3DText.textKey = textKey;
					object3DText.Start();
				}
				else if("TextSteps".Equals(child.name))
				{
					Object3DText object3DText = child.GetComponent<Object3DText>();
					// Shows the step counter as current over max, for example "2/5".
					object3DText.text = "" + texts.getCurrentStep() + "/" + texts.getMaxStep();
					object3DText.Start();
				}
				else if("TextPressToContinue".Equals(child.name))
				{
					Object3DText object3DText = child.GetComponent<Object3DText>();
					object3DText.Start();
				}
			}
		}
		
		public void Show() 
		{
			this.shown = true;
			this.visible = true; 
			
			scene.SceneUtils.setLayer(gameObject, scene.GameFlow.DYNAMIC_LAYER);

			//construir o highlight e tals
			showHands();
		}
		
		public void Hide()
		{
			this.visible = false;

			scene.SceneUtils.setLayer(gameObject, scene.GameFlow.HIDDEN_LAYER);
		}
		
		public void AnimateAndShow() 
		{
			this.shown = true;
			this.visible = true; 

			//construir o highlight e tals
			showHands();

		}

		public void AnimateAndHide() 
		{
			this.visible = false; 
		}
		
		/// <summary>
		/// Hands are shown before the check, so they appear even when the other board has the same
		/// textKey. In that case it returns false and marks nothing.
		/// </summary>
		public bool AnimateAndShowAndHideOther(LevelBoardInfo other)
		{
			showHands();
			
			//comparacao por string pq em teoria a string nao ah de mudar (enum nao usei igual java pq era mais trabalho)
			if(this.textKey.Equals(other.textKey))
			{
				return false;
			}
			
			this.shown = true;
			this.visible = true; 
			
			return true;
		}
		
		/// <summary>
		/// Only the first two cells get a hand; further entries are ignored.
		/// </summary>
		private void showHands()
		{						
			if(arrowsColsRows.Count == 0) 
			{
				return;
			}
			
			if(arrowsColsRows.Count > 0)
			{
				showHand(arrowsColsRows[0]);
			}
			
			if(arrowsColsRows.Count > 1)
			{
				showHand(arrowsColsRows[1]);
			}
		}


		/// <summary>
		/// A layer of 0 matches any layer. A null tag matches a hand whose tag is null or empty.
		/// The first match in HAND_NAMES order wins, and null is returned when none matches.
		/// </summary>
		private Transform getHandWithTagAndLayer(string tag, int layer)
		{
			foreach(string handName in HAND_NAMES)
			{
				GameObject hand = GameObject.Find(handName);
				if(layer != 0 && hand.layer != layer)
				{
					continue;
				}

				string currentTag = hand.GetComponent<ObjectTag>().tag;
				if(tag == null)
				{
					//flow que sempre foi: hand que nao tem tag
					if(currentTag == null || string.Empty.Equals(currentTag))
					{
						return hand.transform;
					}
				}
				else if(tag.Equals(currentTag))
				{
					return hand.transform;
				}
			}
			return null;
		}


		private void showHand(string colRow)
		{						
			Transform boardCell = GameObject.Find("BoxCell_" + colRow).transform;
			
			//pego a mao
			Transform hand = getHandWithTagAndLayer(null, GameFlow.HIDDEN_LAYER);
			hand.GetComponent<ObjectTag>().tag = colRow;
			
			//sets it in the middle bottom-right
			if(handsWithParent)
			{
				hand.parent = boardCell;
				hand.localPosition = new Vector3(0.85f, 0.75f, -0.85f);
			}
			else
			{
				hand.parent = null;
				hand.localPosition = new Vector3(boardCell.position.x + boardCell.localScale.x*0.75f, 0.0f, boardCell.position.z - boardCell.localScale.y*0.75f);
			}
			
			//posiciona a mao, animacao de show
			hand.localScale = Vector3.zero;
			SceneUtils.scaleObject(hand, hand.localScale, Vector3.one * (handsWithParent ? 0.9f : 3.5f));
		}
		
		
		
		private void hideHand(string colRow)
		{
			// Only a hand on the dynamic layer tagged with this cell is released; clearing its tag
			// makes it match the null-tag search again.
			Transform hand = getHandWithTagAndLayer(colRow, GameFlow.DYNAMIC_LAYER);

			if(hand == null)
			{
				return;
			}
			
			hand.parent = null;
			hand.GetComponent<ObjectTag>().tag = null;
			
			SceneUtils.scaleObject(hand, hand.localScale, Vector3.zero);
		}

		public bool wasShown()
		{
			return shown;
		}
		
		public bool isVisible()
		{
			return visible;
		}
		
		
		public void addArrowColRow(string colRow)
		{
			arrowsColsRows.Add(colRow);
		}
		
		public void Update () 
		{
		}
		
		public bool equalsStartEvent(GameEvent gameEvent)
		{
			return equalsEvent(startEvent, gameEvent, true);
		}
		
		public bool equalsEndEvent(GameEvent gameEvent)
		{
			return equalsEvent(endEvent, gameEvent, false);
		}
		
		/// <summary>
		/// The base equals decides. Any event that passes it matches, whether or not it is a
		/// LevelEvent.
		/// </summary>
		private bool equalsEvent(GameEvent startEndEvent, GameEvent gameEvent, bool start)
		{
			if(!startEndEvent.equals(gameEvent))
			{
				return false;
			}
			
			if(!(gameEvent is LevelEvent))
			{
				return true;
			}
			
			LevelEvent levelEvent = (LevelEvent)gameEvent;
			LevelObject source = levelEvent.getSource();
			
			if(source != null)
			{
				LevelEvent startEndLevelEvent = (LevelEvent)startEndEvent;
			}
			
			return true;
		}
		

		/// <summary>
		/// Selects hand placement, so it must be set before the hands are shown.
		/// </summary>
		public void setHandsWithParent(bool handsWithParent)
		{
			this.handsWithParent = handsWithParent;
		}
	}
}
