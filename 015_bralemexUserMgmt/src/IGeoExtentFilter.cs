/*
 * Filter bounded by a rectangle of minimum and maximum X and Y.
 */
namespace bralemex.UserMgmt {	
	public interface IGeoExtentFilter : IGeoFilter{
		double MaxX{get;}
		double MaxY{get;}
		double MinY{get;}
		double MinX{get;}
	}
}
