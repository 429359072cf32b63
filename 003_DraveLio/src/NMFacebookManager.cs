/*
 * Defines the shared Facebook interface for the game as an abstract class: a lazily created
 * singleton, read-only ID, token and sign-in state, and paired request and response methods for
 * login, profile, friends, invites, inviters, status posts and photo posts. Each request method
 * and each string-taking "On" method is a virtual no-op here, so the behaviour comes from a
 * subclass that overrides them and fills the protected fields and callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public abstract class NMFacebookManager {

	protected static NMFacebookManager instance;

	/// <summary>
	/// On first access, creates an NMFacebookUnity and keeps it. A subclass that assigns the
	/// protected static field earlier is returned instead.
	/// </summary>
	public static NMFacebookManager Instance {
		get {
			if(instance == null) {
				instance = new NMFacebookUnity();
			}
			return instance;
		}
	}

	/// <summary>
	/// Protected, so only subclasses can construct it. Callers go through Instance.
	/// </summary>
	protected NMFacebookManager() {}

	/// <summary>
	/// All identity fields start empty, and the base class never writes them.
	/// </summary>
	protected string exFacebookID = "";
	public string ExFacebookID {
		get {
			return exFacebookID;
		}
	}
	
	protected string exFacebookAccessToken = "";
	public string ExFacebookAccessToken {
		get {
			return exFacebookAccessToken;
		}
	}

	/// <summary>
	/// Stays false unless a subclass sets it.
	/// </summary>
	protected bool isSigned = false;
	public bool IsSigned {
		get {
			return isSigned;
		}
	}

	protected string facebookID = "";
	public string FacebookID
	{
		get
		{
			return facebookID;
		}
	}

	protected string accessToken = "";
	public string AccessToken
	{
		get
		{
			return accessToken;
		}
	}

	// 페이스북 초기화 후처리
	public delegate void InitializeDelegate(NMResult result);
	protected InitializeDelegate initializeCallback;

	/// <summary>
	/// Does nothing here, and never stores or invokes the callback.
	/// </summary>
	public virtual void Initialize(string cbGameObject, InitializeDelegate callback) {
		
	}

	public virtual void OnSignIn(string res) {
		
	}

	// 페이스북 로그인
	public delegate void SignInDelegate(NMResult result);
	protected SignInDelegate signInCallback;

	public virtual void SignIn(SignInDelegate callback) {

	}

	// 페이스북 Profile
	protected int requestMyProfileHandlerNum = 0;
	public virtual void OnRequestMyProfile(string res) {

	}

	public virtual void RequestMyProfile(int handlerNum) {

	}
	
	// 페이스북 친구 목록
	protected int requestFriendsHandlerNum = 0;
	public virtual void OnRequestFriends(string res) {

	}

	public virtual void RequestFriends(int handlerNum) {

	}

	// 페이스북 초대하기
	protected int InviteFriendsHandlerNum = 0;
	public virtual void OnInviteFriends(string res) {

	}

	public virtual void InviteFriends(string message, string title, int handlerNum) {

	}

	// 페이스북 초대한 사람 목록
	protected int requestInvitersHandlerNum = 0;
	public virtual void OnRequestInviters(string res) {

	}

	public virtual void RequestInviters(int handlerNum) {

	}

	// 페이스북 초대한 사람 제거
	protected int deleteInvitersHandlerNum = 0;
	public virtual void OnDeleteInviters(string res) {

	}

	public virtual void OnDeletableInviters(string res) {
		
	}

	/// <summary>
	/// Ignores the list here, so an empty or null list has no effect in the base class.
	/// </summary>
	public virtual void DeleteInviters(List<string> playerIDList, int handlerNum) {

	}

	// 페이스북 초대 가능한 친구 목록
	protected int invitableFriendsHandlerNum = 0;

	// 포스팅
	protected int postStatusUpdateHandlerNum = 0;
	public virtual void OnPostStatusUpdate(string res) {

	}

	public virtual void PostStatusUpdate(string message, string name, string picture, string link, string caption, string description, int handlerNum) {

	}

	// 포스팅
	protected int postPhotoHandlerNum = 0;
	public virtual void OnPostPhoto(string res) {

	}

	public virtual void PostPhoto(string message, Texture2D texture, int handlerNum) {

	}
}
