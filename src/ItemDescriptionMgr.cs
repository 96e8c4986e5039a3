/*
 * Declares a class with only an empty parameterless constructor and no other members.
 */
using Com.Zalsafen.Common.Factory;



public class ItemDescriptionMgr
{
    public ItemDescriptionMgr()
	{
	}
}
