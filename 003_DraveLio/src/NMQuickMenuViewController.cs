/*
 * A Unity behaviour for a collapsible quick menu. Each logo click switches the menu between
 * expanded and collapsed, playing the first or second entry of animations, and a collapse hides
 * the list view only after a 0.8 second coroutine. The other buttons open platform views through
 * NMUiView, or through the controller call for the fan page. Their callbacks only log the view
 * state they receive. animations needs at least two entries, and the private references must be
 * set before the first click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NMQuickMenuViewController : MonoBehaviour
{

		private Button logoButton;
		private Image logoNormalImage;
		public GameObject menuListView;
		public GameObject menuButtons;
		public string cafeID;
		public string facebookFanPageID;
		public string facebookFanPageUrl;
		/// <summary>
		/// True from an expand click until the collapse coroutine ends, and it decides which branch
		/// OnClickLogoButton takes.
		/// </summary>
		private bool isExpandView;
		private Animation menuAnimation;
		private List<string> animations;

		/// <summary>
		/// Raises the click logo button event.
		/// </summary>
		/// <param name="button">Button.</param>
		public void OnClickLogoButton (Button button)
		{
				Sprite normalImage;
				// The list view is activated before the open animation plays so the animation has
				// a visible target. While the menu is expanded the logo shows the button's
				// disabledSprite.
				if (isExpandView == false) {
						this.isExpandView = true;
						this.menuListView.SetActive (true);
						menuAnimation.Play (animations [0]);
						normalImage = this.logoButton.spriteState.disabledSprite;
				} else {
						// Blocking clicks during the delay matters because isExpandView stays true
						// until the coroutine ends. Without this, a second click would take this
						// branch again and start another close coroutine.
						this.logoButton.interactable = false;
						menuAnimation.Play (animations [1]);
						StartCoroutine (WaitAndPrint (0.8f)); // 0.8초 후 메뉴 목록을 닫는다.
						normalImage = this.logoButton.spriteState.highlightedSprite;
				}
				this.logoNormalImage.sprite = normalImage;
		}

		// 애니메이션 딜레이를 기다린 후.
		private IEnumerator WaitAndPrint (float waitTime)
		{
				yield return new WaitForSeconds (waitTime);

				// The flag is reset and the button re-enabled only here, after the close
				// animation's delay, so the next click expands the menu again.
				if (isExpandView == true) {
						this.menuListView.SetActive (false);
						this.isExpandView = false;
						this.logoButton.interactable = true;
				}
		}

		public void OnClickMoreGamesButton ()
		{
				NMUiView.ShowFreeChargeView(OnShowFreeChargeView);
		}
	
		public void OnClickNoticeButton ()
		{
				NMUiView.ShowNoticeView(2, OnShowNoticeView);
		}
	
		public void OnClickCustomSupportButton ()
		{
		 	NMUiView.ShowCustomerSupportView(NMCustomerSupportPage.Home, OnShowCustomerSupportView);
		}

		public void OnClickCafeButton ()
		{
		 	NMUiView.ShowCafeView(this.cafeID, OnShowCafeView);
		}

		public void OnClickFanPageButton ()
		{
				NMLog.Log("Cafe View");
				// Sends both inspector fields to the native call directly, with no callback, so no
				// view state is reported back.
				BribeZaController.nm_uiview_showFanPageView(this.facebookFanPageID, this.facebookFanPageUrl);
		}

		/// <summary>
		/// Only SHOWED, FAILED, CLOSED and REWARDED get their own message; any other state is
		/// logged only by the first line.
		/// </summary>
		private void OnShowFreeChargeView(NMUiViewState viewState){
			Debug.Log("NMQuickMenuViewController.OnShowFreeChargeView: " + viewState);

			if(viewState == NMUiViewState.SHOWED){
				Debug.Log("Free Charge(Project Y) View");
			} else if(viewState == NMUiViewState.FAILED){
				Debug.Log("Free Charge(Project Y) View Failed");
			} else if(viewState == NMUiViewState.CLOSED){
				Debug.Log("Free Charge(Project Y) View Closed");
			} else if (viewState == NMUiViewState.REWARDED) {
				Debug.Log("Free Charge(Project Y) View Rewarded");
			}
		}

		private void OnShowNoticeView(NMUiViewState viewState){
			Debug.Log("NMQuickMenuViewController.OnShowNoticeView: " + viewState);
			
			if(viewState == NMUiViewState.SHOWED){
				Debug.Log("NoticeView");
			} else if(viewState == NMUiViewState.FAILED){
				Debug.Log("NoticeView Failed");
			} else if(viewState == NMUiViewState.CLOSED){
				Debug.Log("NoticeView Closed");
			} else if (viewState == NMUiViewState.REWARDED) {
				Debug.Log("NoticeView Rewarded");
			}
		}

		private void OnShowCustomerSupportView(NMUiViewState viewState){
			Debug.Log("NMQuickMenuViewController.OnShowCustomerSupportView: " + viewState);
			
			if(viewState == NMUiViewState.SHOWED){
				Debug.Log("CustomerSupportView");
			} else if(viewState == NMUiViewState.FAILED){
				Debug.Log("CustomerSupportView Failed");
			} else if(viewState == NMUiViewState.CLOSED){
				Debug.Log("CustomerSupportView Closed");
			} else if (viewState == NMUiViewState.REWARDED) {
				Debug.Log("CustomerSupportView Rewarded");
			}
		}

		private void OnShowCafeView(NMUiViewState viewState){
			Debug.Log("NMQuickMenuViewController.OnShowCafeView: " + viewState);
			
			if(viewState == NMUiViewState.SHOWED){
				Debug.Log("CafeView");
			} else if(viewState == NMUiViewState.FAILED){
				Debug.Log("CafeView Failed");
			} else if(viewState == NMUiViewState.CLOSED){
				Debug.Log("CafeView Closed");
			} else if (viewState == NMUiViewState.REWARDED) {
				Debug.Log("CafeView Rewarded");
			}
		}
}
