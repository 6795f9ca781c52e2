/*
 * Specializes ResourceService for Material, using AppSetting.MaterialPath as its Directory.
 */
using UnityEngine;

namespace Panel{
	public class MaterialService : ResourceService< Material >{
		public MaterialService(){}
		protected override string Directory{ get{ return AppSetting.MaterialPath; } }
	}
}
