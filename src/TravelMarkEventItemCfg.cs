/*
 * Carries one event configuration entry as public fields only, with no methods or validation.
 */
using UnityEngine;

public class TravelMarkEventItemCfg  {
	public int map_id;            
	public int eventId;          
	public int rareType;         
	public int noticeType;       
	public int resultType;       
	public int payNum;           
	public string strNotice;      
}
