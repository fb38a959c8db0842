/*
 * Filter combining a rectangle of X and Y bounds with a where-clause string.
 */
using System;

namespace bralemex.UserMgmt {
	public interface IGeoQueryFilter : IGeoFilter{
		double MaxX{get;}
		double MaxY{get;}
		double MinY{get;}
		double MinX{get;}
		String WhereClause { get; }
	}
}
