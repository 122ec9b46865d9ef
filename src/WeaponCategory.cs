/*
 * WeaponCategory groups WeaponInfo lists under string keys in a dictionary created empty.
 * WeaponInfo describes one weapon's price and discount; Clone and ShallowCopy both return a
 * memberwise copy.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


	public class WeaponCategory{
		
		public Dictionary<string,List<WeaponInfo>> weaponList ;
		public WeaponCategory(){
			weaponList = new Dictionary<string, List<WeaponInfo>>();
		}
	}
	
	public class WeaponInfo:ICloneable{
		public long id;
		public string name;
		public double count;
		public int type;
		public int cash_god;
		public double buyingAmount;
		public int discount;
		public double discountedbuyingAmount;

		public object Clone(){
			return this.MemberwiseClone();
		}

		public WeaponInfo ShallowCopy(){
			return (WeaponInfo) this.MemberwiseClone();
		}
	}
