using UnityEngine;


namespace Sdkbox
{
	[System.Serializable]
	public struct ProductDescription
	{
		public string name;    // Product name, will be used for the IAPBridge game object name, DO NOT EDIT AFTER DOWNLOAD PACKAGE
		public string id;      // Product id
		public bool consumable;
	}
}
