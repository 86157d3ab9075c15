/*
 * Builds derived series from a list of chart series. LogicAnd merges the point states of all
 * series at each distinct X into one state series coloured by state; SearchULSerie folds the
 * series polylines pairwise through a Clipper union in SearchPolylineCl to trace the lowest or
 * highest of their curves. Both tag the new series code with the codes and groups of their inputs
 * from NomiSerie, and neither changes the input series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClipperLib;
using Quatania.CDChartElements;
using System.Drawing;

namespace Quatania.CDStyle
{
    public static class SerieOperation
    {
        /// <summary>
        /// One straight piece of a polyline between two consecutive points of a series, in series
        /// coordinates.
        /// </summary>
        struct Segment
        {
            public PointF startPoint;
            public PointF endPoint;
        }

        // "#code(group)" for every series, the group only when it has one
        private static string NomiSerie(List<IChartSerie> series)
        {
            // Two series with codes A and B, the second in group G, give "#A#B(G)".
            string names = "";
            foreach (var serie in series)
            {
                names += "#" + serie.Code;
                if (serie.GroupName != "")
                    names += "(" + serie.GroupName + ")";
            }
            return names;
        }

        /// <summary>
        /// The code names every series, each with its group in brackets when it has one.
        /// </summary>
        public static IChartSerie LogicAnd(List<IChartSerie> series)
        {
            string names = NomiSerie(series);

            IChartSerie andSerie = ChartElementFactory.CreateChartSerie();
            // The series itself gets no colour; each point carries its own.
            andSerie.Code = "#LAND" + names;
            andSerie.SerieColor = Color.Empty;
            // xIndex holds each distinct X of any series as a float and values the merged state
            // for it, index for index; currentStates holds the latest state seen per series.
            List<float> xIndex = new List<float>();
            List<ChartPointState> values = new List<ChartPointState>();
            List<ChartPointState> currentStates = new List<ChartPointState>();
            foreach (var serie in series)
            {
                for (int i = 0; i < serie.Count(); i++)
                {
                    // X values are compared after the cast to float, so two doubles that round to
                    // the same float count as one X.
                    if (xIndex.IndexOf((float)serie[i].XValue) == -1)
                    {
                        xIndex.Add((float)serie[i].XValue);
                        values.Add(ChartPointState.CPS_NODATA);
                    }
                }
                currentStates.Add(ChartPointState.CPS_NODATA);
            }
            xIndex.Sort();
            int currentIndex = 0;
            currentIndex = xIndex.Count - 1;
            // Walks X from highest to lowest. A series with no point at this X keeps the state it
            // had at its nearest larger X, or NODATA if it has none there, since currentStates is
            // not reset between steps.
            for (; currentIndex >= 0; currentIndex--)
            {
                int serieIndex = 0;
                foreach (var serie in series)
                {
                    // Searches backwards and stops at the last point with exactly this X, so among
                    // duplicate X values the later point wins.
                    for (int i = serie.Count() - 1; i >= 0; i--)
                    {
                        if ((float)serie[i].XValue == xIndex[currentIndex])
                        {
                            currentStates[serieIndex] = serie[i].PointState;
                            break;
                        }
                    }
                    serieIndex++;
                }
                // Folds the series states in list order: NODATA takes the next state, TRUE sticks
                // once reached, FALSE turns only into TRUE, and UNKNOWN turns into TRUE or NODATA.
                // So (FALSE, UNKNOWN, TRUE) gives TRUE and (UNKNOWN, NODATA) gives NODATA, but
                // (FALSE, NODATA) stays FALSE; the result can depend on the order of the series.
                ChartPointState currentState = ChartPointState.CPS_NODATA;
                for (int j = 0; j < series.Count; j++)
                {
                    if (currentState == ChartPointState.CPS_NODATA)
                    {
                        if (currentStates[j] == ChartPointState.CPS_NODATA)
                            currentState = ChartPointState.CPS_NODATA;
                        else
                            currentState = currentStates[j];
                    }
                    else if (currentState == ChartPointState.CPS_FALSE)
                    {
                        if (currentStates[j] == ChartPointState.CPS_TRUE)
                            currentState = ChartPointState.CPS_TRUE;
                    }
                    else if (currentState == ChartPointState.CPS_UNKNOWN)
                    {
                        if (currentStates[j] == ChartPointState.CPS_TRUE)
                            currentState = ChartPointState.CPS_TRUE;
                        else if (currentStates[j] == ChartPointState.CPS_NODATA)
                            currentState = ChartPointState.CPS_NODATA;
                    }
                }
                values[currentIndex] = currentState;
            }
            int pointIndex = 0;
            foreach (var point in values)
            {
                // Colour marks the state: FALSE blue, TRUE red, NODATA yellow, anything else lime.
                Color color = Color.Empty;
                if (point == ChartPointState.CPS_FALSE)
                    color = Color.Blue;
                else if (point == ChartPointState.CPS_TRUE)
                    color = Color.Red;
                else if (point == ChartPointState.CPS_NODATA)
                    color = Color.Yellow;
                else
                    color = Color.Lime;
                IChartSeriePoint newPoint;
                // Points sit at Y 0 on the sorted X values; only their state and colour carry
                // information.
                newPoint=ChartElementFactory.CreateChartSeriePoint("","",(double)xIndex[pointIndex],0,color.R,color.G,color.B);
                newPoint.PointState = point;
                andSerie.AddPoint(newPoint);
                pointIndex++;
            }
            return andSerie;
        }

        public static IChartSerie SearchULSerie(List<IChartSerie> series, bool lower)
        {
            // At least two series are needed, and each must have two or more points to yield the
            // segments SearchPolylineCl indexes.
            if (series.Count < 2)
                return null;

            IChartSerie ULSerie=ChartElementFactory.CreateChartSerie();
            string names = NomiSerie(series);
            if (lower)
                ULSerie.Code = "#LLIMIT" + names;
            else
                ULSerie.Code = "#ULIMIT" + names;
            ULSerie.SerieColor = Color.LightGoldenrodYellow;

            List<Segment>[] polylines = new List<Segment>[2];
            polylines[0] = new List<Segment>();
            polylines[1] = new List<Segment>();
            for (int i = 0; i < series[0].Count() - 1; i++)
            {
                Segment newSegment;
                newSegment.startPoint = new PointF((float)series[0][i].XValue, (float)series[0][i].YValue);
                newSegment.endPoint = new PointF((float)series[0][i + 1].XValue, (float)series[0][i + 1].YValue);
                polylines[0].Add(newSegment);
            }
            for (int i = 0; i < series[1].Count() - 1; i++)
            {
                Segment newSegment;
                newSegment.startPoint = new PointF((float)series[1][i].XValue, (float)series[1][i].YValue);
                newSegment.endPoint = new PointF((float)series[1][i + 1].XValue, (float)series[1][i + 1].YValue);
                polylines[1].Add(newSegment);
            }
            List<Segment> uls = null;
            // Folds the series in one at a time: the first pass unites series 0 and 1, and each
            // later pass unites the previous result, placed in polylines[1], with series i + 2 in
            // polylines[0]. With three series, pass 0 yields uls for series 0 and 1 and pass 1
            // combines it with series 2.
            for (int i = 0; i < series.Count - 1; i++)
            {
                uls = SearchPolylineCl(polylines,lower);
                if (series.Count > i + 2)
                {
                    polylines[1] = uls;
                    polylines[0] = new List<Segment>();
                    for (int j = 0; j < series[i + 2].Count() - 1; j++)
                    {
                        Segment newSegment;
                        newSegment.startPoint = new PointF((float)series[i + 2][j].XValue, (float)series[i + 2][j].YValue);
                        newSegment.endPoint = new PointF((float)series[i + 2][j + 1].XValue, (float)series[i + 2][j + 1].YValue);
                        polylines[0].Add(newSegment);
                    }
                }
            }
            // The curve is written as the start point of each resulting segment, in the order
            // Clipper returned them, plus the end of the last one.
            foreach (var segment in uls)
            {
                IChartSeriePoint newPoint = ChartElementFactory.CreateChartSeriePoint();
                newPoint.XValue = (double)segment.startPoint.X;
                newPoint.YValue = (double)segment.startPoint.Y;
                ULSerie.AddPoint(newPoint);
            }
            IChartSeriePoint lastPoint = ChartElementFactory.CreateChartSeriePoint();
            if (uls.Count > 0)
            {
                lastPoint.XValue = (double)uls[uls.Count - 1].endPoint.X;
                lastPoint.YValue = (double)uls[uls.Count - 1].endPoint.Y;
                ULSerie.AddPoint(lastPoint);
            }
            return ULSerie;
        }

        /// <summary>
        /// Turns each polyline into a closed polygon by adding vertical edges from its first and
        /// last X to a horizontal line, unites both polygons with even-odd filling, and keeps the
        /// edges of the first result polygon that do not touch that line.
        /// </summary>
        static List<Segment> SearchPolylineCl(List<Segment>[] polylines, bool lower)
        {
            List<List<IntPoint>> polyBoth = new List<List<IntPoint>>(1);
            List<List<IntPoint>> polyUp = new List<List<IntPoint>>(1);
            List<List<IntPoint>> solution = new List<List<IntPoint>>();

            int count = polylines[0].Count;
            polyBoth.Add(new List<IntPoint>(polylines[0].Count + 3));
            // The first vertex sits straight above the first point at scaled Y 10000000, 1000 in
            // series units; all coordinates are scaled by 10000 and truncated for Clipper's
            // integer points, so X 1.23456 becomes 12345.
            polyBoth[0].Add(new IntPoint((long)(polylines[0][0].startPoint.X * 10000), (long)(10000000)));
            foreach (var segment in polylines[0])
            {
                // For the upper limit Y is negated, so the union that keeps the lowest boundary
                // then keeps the highest; the output is negated back below.
                if (lower)
                    polyBoth[0].Add(new IntPoint((long)(segment.startPoint.X * 10000), (long)(segment.startPoint.Y * 10000)));
                else
                    polyBoth[0].Add(new IntPoint((long)(segment.startPoint.X * 10000), (long)(0 - segment.startPoint.Y * 10000)));
            }
            // The last segment's end point completes the polyline, since the loop adds only start
            // points.
            if (lower)
                polyBoth[0].Add(new IntPoint((long)(polylines[0][count - 1].endPoint.X * 10000), (long)(polylines[0][count - 1].endPoint.Y * 10000)));
            else
                polyBoth[0].Add(new IntPoint((long)(polylines[0][count - 1].endPoint.X * 10000), (long)(0 - polylines[0][count - 1].endPoint.Y * 10000)));
            polyBoth[0].Add(new IntPoint((long)(polylines[0][count - 1].endPoint.X * 10000), (long)(10000000)));

            // The second polyline becomes a polygon in the same way.
            count = polylines[1].Count;
            polyUp.Add(new List<IntPoint>(polylines[1].Count+3));
            polyUp[0].Add(new IntPoint((long)(polylines[1][0].startPoint.X * 10000), (long)(10000000)));
            foreach (var segment in polylines[1])
            {
                if (lower)
                    polyUp[0].Add(new IntPoint((long)(segment.startPoint.X * 10000), (long)(segment.startPoint.Y * 10000)));
                else
                    polyUp[0].Add(new IntPoint((long)(segment.startPoint.X * 10000), (long)(0 - segment.startPoint.Y * 10000)));
            }
            if (lower)
                polyUp[0].Add(new IntPoint((long)(polylines[1][count - 1].endPoint.X * 10000), (long)(polylines[1][count - 1].endPoint.Y * 10000)));
            else
                polyUp[0].Add(new IntPoint((long)(polylines[1][count - 1].endPoint.X * 10000), (long)(0 - polylines[1][count - 1].endPoint.Y * 10000)));
            polyUp[0].Add(new IntPoint((long)(polylines[1][count - 1].endPoint.X * 10000), (long)(10000000)));

            Clipper clipper = new Clipper();
            clipper.AddPolygons(polyBoth, PolyType.ptClip);
            clipper.AddPolygons(polyUp, PolyType.ptSubject);
            clipper.Execute(ClipType.ctUnion, solution, PolyFillType.pftEvenOdd, PolyFillType.pftEvenOdd);

            List<Segment> segments = new List<Segment>();
            count = solution[0].Count;
            for (int i = 0; i < count - 1; i++)
            {
                Segment segment = new Segment();
                // Edges touching the closing line at scaled Y 10000000 are the polygon's added
                // sides, not curve, and are dropped; the edge from the last vertex back to the
                // first is never examined.
                if (((int)solution[0][i].Y != 10000000) && ((int)solution[0][i + 1].Y != 10000000))
                {
                    if (lower)
                    {
                        segment.startPoint = new PointF((float)solution[0][i].X / 10000, (float)solution[0][i].Y / 10000);
                        segment.endPoint = new PointF((float)solution[0][i + 1].X / 10000, (float)solution[0][i + 1].Y / 10000);
                    }
                    else
                    {
                        // Undoes the scaling and, for the upper limit, the Y negation.
                        segment.startPoint = new PointF((float)solution[0][i].X / 10000, (float)(0) - (float)solution[0][i].Y / 10000);
                        segment.endPoint = new PointF((float)solution[0][i + 1].X / 10000, (float)(0) - (float)solution[0][i + 1].Y / 10000);
                    }
                    segments.Add(segment);
                }
            }
            return segments;
        }
    }
}
