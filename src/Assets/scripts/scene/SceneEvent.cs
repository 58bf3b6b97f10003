/*
 * A game event that also carries the GameObject it came from, so two events count as equal only
 * when both their type and their source match.
 */
using UnityEngine;
using model;

namespace scene {
	public sealed class SceneEvent : GameEvent {
		
		private readonly GameObject source;
		
		public SceneEvent( EEventType type, GameObject source) : base(type) {
			this.source=source;
		}
		
		public GameObject getSource() {
			return source;
		}		
		
		
		public override bool equals(GameEvent other) {
			if(other != null && other.getType() == this.getType()) {
				SceneEvent otherSceneEvent = (SceneEvent)other;
				return otherSceneEvent.getSource() == this.getSource();
			}
			return false;
		}
	}
}
