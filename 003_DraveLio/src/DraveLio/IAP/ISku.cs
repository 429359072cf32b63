using UnityEngine;
using System.Collections.Generic;

namespace DraveLio.IAP
{
    // sku를 통합하기 위한 인터페이스
    internal interface ISku
    {
        // 상품 아이디
        string getItemId();

        // 상품 식별자
        string getProductId();

        // 상품 가격
        string getAmount();

        // 마켓에서 제공하는 통화코드
        string getCurrencyCd();

        // 마켓에서 제공하는 통화해당하는 결제창 표시문자열
        string getCurrencySymbol();

        // 표시 가격
        string getDispAmount();

        // 표시 상품명
        string getDispName();

        // 상품 설명
        string getDispNote();

        // 할인율
        string getDsntRate();

        // 상품 이미지
        string getImgUrl();

        // Sku Data 리스트 중 server Data
        string getSource();

        // 상품에 대한 ITEMKEY
        List<IAPSku.Reward> getRewards();

//------------------------------

        // 상품 아이디
        void setItemId(string itemId);

        // 상품 식별자
        void setProductId(string productId);

        // 상품 가격
        void setAmount(string amount);

        // 마켓에서 제공하는 통화코드
        void setCurrencyCd(string currencyCd);

        // 마켓에서 제공하는 통화해당하는 결제창 표시문자열
        void setCurrencySymbol(string currencySymbol);

        // 표시 가격
        void setDispAmount(string dispAmount);

        // 표시 상품명
        void setDispName(string dispName);

        // 상품 설명
        void setDispNote(string dispNote);

        // 할인율
        void setDsntRate(string dsntRate);

        // 상품 이미지
        void setImgUrl(string getImgUrl);

        // Sku Data 리스트 중 server Data
        void setSource(string source);

        // 상품에 대한 ITEMKEY
        void setRewards(List<IAPSku.Reward> rewards);


      
    }

}
