/*
 * Sends a purchase request to the platform and returns the result to one pending callback. Pay
 * fills payInfo with the goods fields, stores the callback, and passes the serialized JSON to
 * GameSDK.GamePlat.Pay. OnEventBack handles "pay" events: on success it rebuilds an ItemInfo from
 * the reply's goods keys, calls the callback once and then clears it.
 */
using SDK.Scripts.App;
using SDK.Scripts.Module;
using SDK.Scripts.Plat;
using SDK.Scripts.Utils;
using SimpleJson;
using System;
using UnityEngine;
namespace FrameWork.Scripts.Module
{

   public struct ItemInfo
    {

        public int id { get; set; }
        public int count { get; set; }

        public float price { get; set; }

        public string desc { get; set; }

        public string name { get; set; }

        public string extra { get; set; }


        /// <summary>
        /// In C#, new ItemInfo() with no arguments on a struct gives zeroed fields (id 0, null
        /// strings), not this constructor. Passing an argument, as in new ItemInfo(-1), runs it and
        /// gives id -1 with empty strings.
        /// </summary>
        public ItemInfo(int itemId = -1)
        {
            id = itemId;
            count = 0;
            price = 0;
            desc = string.Empty;
            name = String.Empty;
            extra = String.Empty;
        }
    }
    public class GFW_Pay : BaseModule
    {

        public delegate void PayFunc(bool ret, ItemInfo item);
        private PayFunc _payBack;

        private enum CallBackCode
        {
            BACK_FAILED = 0,
            BACK_SUCCESS = 1,
            BACK_CANCLE = 2
        }


    

        public GFW_Pay()
        {
            GameSDK.GamePlat.gamePlatEvent += OnEventBack;
        }

        public    void OnEventBack(string methonName, int code, string data)
        {
            if (methonName.Equals("pay"))
            {

                bool bret = (code == (int)CallBackCode.BACK_SUCCESS);

                // On failure or cancel the callback gets this placeholder, id -1 with zero count
                // and empty strings. On success, any key missing from the reply also keeps this
                // default.
                ItemInfo info = new ItemInfo(-1);
                if (bret)
                {

                    JsonObject obj = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(data);

                    if (obj != null)
                    {
                        if (obj.ContainsKey("goodsid"))
                            info.id = int.Parse(obj["goodsid"].ToString());
                        if (obj.ContainsKey("goodscount"))
                            info.count = int.Parse(obj["goodscount"].ToString());
                        if (obj.ContainsKey("price"))
                            info.price = float.Parse(obj["price"].ToString());
                        if (obj.ContainsKey("goodsdesc"))
                            info.desc = obj["goodsdesc"].ToString();
                        if (obj.ContainsKey("goodsname"))
                            info.name = obj["goodsname"].ToString();
                        if (obj.ContainsKey("extra"))
                            info.extra = obj["extra"].ToString();
                    }






                }

                // Clearing the callback after it runs makes it fire once. Only one payment is
                // tracked at a time, so a second Pay before a result replaces the first callback.
                if (_payBack != null)
                {
                    _payBack(bret,info);
                    _payBack = null;
                }


             
            }
        }

        public void Pay(int id,int count,string desc,string name,float price,JsonObject payInfo = null,PayFunc cb = null)
        {
            if (payInfo == null)
                payInfo = new JsonObject();



            // The caller's payInfo is changed in place. Price goes out as a string while count and
            // id go out as numbers, and the reply values are parsed back with int.Parse and
            // float.Parse.
            payInfo.Add("price", price.ToString());
            payInfo.Add("goodscount", count);
            payInfo.Add("goodsdesc", desc);
            payInfo.Add("goodsname", name);
            payInfo.Add("goodsid", id);

            // The callback is stored before GamePlat.Pay so that a result raised during that call
            // still reaches it.
            _payBack = cb;

            string msg = SimpleJson.SimpleJson.SerializeObject(payInfo);

            Debuger.Log("pay info = " + msg);
            GameSDK.GamePlat.Pay(msg);
        }

    }
}
