/*
 * Holds the container object for the current game scene and the level view built from level logic,
 * forwarding per-frame updates and teardown to that level view. The constructor records itself as
 * the static current and takes its container from the active view state, so that state must be a
 * SyderRetroViewState or the cast throws. The level view exists only after
 * InitializeViewFromLevelLogic.
 */
using SyderRetro;
using UnityEngine;
using telvaTro.Services;
using ApplicationManager = telvaTro.Core.ApplicationManager;
using Logger = telvaTro.Debug.Logger;
using Environment = SyderRetro.Environment;

namespace SyderRetro
{
public class GameSceneView : ISyderRetroView
{
	protected static GameSceneView _current;
	protected GameObject _sceneContainer;

	protected LevelView _levelView;
	
	#region Constructors
	
	public GameSceneView()
	{
		_current = this;
		SyderRetroViewState gameScene = (SyderRetroViewState)SyderRetroGame.current.view.StateManager.Current;
		_sceneContainer = gameScene.viewContainer;
	}
	
	#endregion
	
	public static GameSceneView Create()
	{
		return new GameSceneView();
	}
	
	public static GameSceneView current
	{
		get
		{
			return _current;
		}
	}

	/// <summary>
	/// Throws NullReferenceException if no GameSceneView has been constructed yet.
	/// </summary>
	public static Transform container
	{
		get
		{
			return _current._sceneContainer.transform;
		}
	}
	
	#region SyderRetroView Implementation
	
	public void Update()
	{
		if(_levelView != null)
		{
			_levelView.Update();
		}
	}
	
	public void Destroy()
	{
		GameObject.Destroy(_sceneContainer);
		if(_levelView != null)
		{
			_levelView.Destroy();
		}
	}
	
	#endregion
	
	public void InitializeViewFromLevelLogic(LevelLogic levelLogic)
	{
		_levelView = LevelView.CreateFromLogic(levelLogic);
	}
}
}
