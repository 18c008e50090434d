/*
 * Defines the base for map game entries. It holds the shared button, and its default game info and
 * star accessors store nothing and return null. Every subclass must implement Play, Active, End
 * and RefreshUI.
 */
using System;
using UnityEngine;

namespace Widget.Game
{
	[Serializable]
	public abstract class BaseGame : MonoBehaviour {
		public UIButton _uiButton;

		public virtual void setGameInfo(Module.GameInfo GameInfo){}

		public virtual Module.GameInfo getCurGameInfo() { return null; }
		
		public virtual Widget.RotateStars GetRotateStars() {
			return null;
		}

		public abstract void Play();
		public abstract void Active();
		public abstract void End();
		public abstract void RefreshUI();
	}
}
