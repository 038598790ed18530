/*
 * Builds a grain-size report workbook from three inputs: a GB2312-encoded binary file holding a
 * project header and fixed-length sample records, a second file of results matched to samples by
 * sample number, and an .xlsx template. Defined names on the 数据 sheet mark where values go; named
 * cells on the 设置 sheet give the page layout. The template page is copied once per extra page, and
 * each sample's values are written at offsets set by its grid slot. Curve cells get an NPOI
 * scatter chart plus corner text boxes, which a Spire.Xls pass then restyles and places. Progress
 * runs 0–30 loading, 30–60 copying, 60–90 writing and 90–100 curves.
 */
using NPOI.SS.UserModel;
using NPOI.SS.UserModel.Charts;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using ExcelPrinter.BLL;
using ExcelPrinter.Model;
using ExcelPrinter.Model.Kelifenxi;
using ExcelPrinter.Tools;

namespace ExcelPrinter
{
	public partial class PrinterViewModel : PropertyChangedBase
	{
		private string ToKelifenxiShaixiExcel()
		{
			// Both the record file and the result file are parsed with this encoding.
			Encoding encode = Encoding.GetEncoding("GB2312");
			// If any of the three input paths is missing, nothing is read and the method returns
			// null at the end.
			if (File.Exists(FileDatPath) && File.Exists(FileTxtPath) && File.Exists(FileExcelPath))
			{
				// Set once any chart is created; it decides whether the Spire.Xls pass runs after
				// the NPOI file is written.
				bool hasCurve = false;
				List<byte> fileBytes = File.ReadAllBytes(FileDatPath).ToList();
				// The header is read from offset 0 and supplies Version1, TuyangZongshu and the
				// Datas list filled below.
				var gongcheng = ByteToModel.GetKelifenxi_Dat_Base<Kelifenxi_Dat_Tuyang_Shaixi>(encode, fileBytes, 0);
				// Records start at byte 500 and have a fixed length of 381, or 813 when Version1
				// is "A". Example: record 2 of a version-A file starts at 500 + 813 * 2 = 2126.
				int indexP = 500;
				int dataLength = 381;
				if (gongcheng.Version1 == "A")
				{
					dataLength = 813;
				}
				ShowProgress("txt文件加载中...", 0.0, 0.0);
				List<Task> tasks = new List<Task>();
				for (int i = 0; i < gongcheng.TuyangZongshu; i++)
				{
					// One task per record. The index is passed as the state argument rather than
					// captured, so each task keeps its own value instead of sharing the loop
					// variable.
					tasks.Add(Task.Factory.StartNew(delegate(object shunxuIndex)
					{
						int shunxu = (int)shunxuIndex;
						// The last argument is the one-based position of the record.
						Kelifenxi_Dat_Tuyang_Shaixi item = ByteToModel.GetKelifenxi_Dat_Tuyang_Shaixi(encode, fileBytes, indexP + dataLength * shunxu, shunxu + 1);
						// Datas is a plain List shared by all tasks, so adds are serialised on
						// gongcheng. Tasks finish in any order, which is why the list is sorted
						// afterwards.
						lock (gongcheng)
						{
							gongcheng.Datas.Add(item);
						}
					}, i));
				}
				// Polls until every task has finished, updating progress for the first 30%.
				// Example: 7 of 20 done gives 35%, overall 10.5.
				while (tasks.Exists(task => !task.IsCompleted))
				{
					int completedCount = tasks.Count(task => task.IsCompleted);
					int loadPercent = Convert.ToInt32(Math.Ceiling(completedCount * 100.0 / tasks.Count));
					// The count is zero-padded to the width of the total. Example: 7 of 120 shows
					// "007/120".
					ShowProgress("txt加载中..." + completedCount.ToString("D" + tasks.Count.ToString().Length) + "/" + tasks.Count, loadPercent, loadPercent * 0.3);
				}
				// Waiting here also rethrows, as an AggregateException, any exception raised
				// inside a parsing task.
				Task.WaitAll(tasks.ToArray());
				ShowProgress("txt文件加载中...", 100.0, 30.0);
				// Restores file order, which the parallel adds did not keep, by sorting ascending
				// on ShunxuIndex.
				gongcheng.Datas.Sort(new StringNumberComparer<Kelifenxi_Dat_Tuyang_Shaixi>(p => p.ShunxuIndex, StringNumberComparer<Kelifenxi_Dat_Tuyang_Shaixi>.DirectionType.ASC));
				ShowProgress("CGO文件加载中...", 100.0, 30.0);
				// fileBytes is reused, now holding the result file.
				fileBytes = File.ReadAllBytes(FileTxtPath).ToList();
				Kelifenxi_Cgo chengguo = ByteToModel.GetKelifenxi_Cgo(encode, fileBytes);
				gongcheng.Chengguo = chengguo;
				foreach (Kelifenxi_Dat_Tuyang_Shaixi data in gongcheng.Datas)
				{
					// Each sample gets the first result entry with the same TuyangBianhao, or null
					// when none matches.
					data.Chengguo = chengguo.Datas.Find((Kelifenxi_Cgo_Tuyang_Chengguo p) => p.TuyangBianhao == data.TuyangBianhao);
				}
				ShowProgress("数据模板加载中...", null, 30.0);
				XSSFWorkbook workbook = null;
				// The template is loaded from an in-memory copy, and the output goes to a
				// different path, so the template itself is never modified.
				workbook = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(FileExcelPath)));
				Dictionary<string, List<ICell>> dataCells = new Dictionary<string, List<ICell>>();
				Dictionary<string, List<string>> dataTexts = new Dictionary<string, List<string>>();
				Dictionary<string, ICell> settingCells = new Dictionary<string, ICell>();
				// Only names whose sheet is 数据 or 设置 are collected. Data names keep every cell
				// they refer to, and setting names keep only their first cell.
				for (int nameIndex = 0; nameIndex < workbook.NumberOfNames; nameIndex++)
				{
					IName name = workbook.GetNameAt(nameIndex);
					string sheetName = "数据";
					// If reading the sheet name throws, the name is treated as belonging to 数据.
					try
					{
						sheetName = name.SheetName;
					}
					catch
					{
					}
					if (sheetName == "数据" || sheetName == "设置")
					{
						List<ICell> cells = new List<ICell>();
						List<string> texts = new List<string>();
						// A name may refer to several cells separated by commas, and each one
						// becomes a template cell for that key.
						string[] references = name.RefersToFormula.Split(',');
						for (int refIndex = 0; refIndex < references.Length; refIndex++)
						{
							CellReference cellReference = new CellReference(references[refIndex]);
							ICell cell = workbook.GetSheet(cellReference.SheetName).GetRow(cellReference.Row).GetCell(cellReference.Col);
							cells.Add(cell);
							// The original text is kept before the cell is cleared. For curve
							// cells this text is the layout script parsed further down.
							texts.Add(cell.ToString());
							if (sheetName == "数据")
							{
								// Data cells are emptied so the template markers do not show in
								// the output.
								cell.SetCellValue("");
							}
						}
						if (!(sheetName == "数据"))
						{
							if (sheetName == "设置")
							{
								settingCells.Add(name.NameName, cells[0]);
							}
						}
						else
						{
							dataCells.Add(name.NameName, cells);
							dataTexts.Add(name.NameName, texts);
						}
					}
				}
				XSSFSheet sheet = workbook.GetSheet("数据") as XSSFSheet;
				// With no samples, nothing is written and the exception at the end is thrown.
				if (gongcheng.Datas.Count > 0)
				{
					int lineNumberHeader = 0;
					int dataAreaRowNumber = 0;
					int lineNumberFooter = 0;
					int dataNumberOfHorizontal = 0;
					int dataNumberOfVertical = 0;
					int dataSpaceHorizontal = 0;
					int dataSpaceVertical = 0;
					IFont curveTextFont = null;
					bool showTitle = true;
					bool showGridLine = true;
					bool cornerTransparent = true;
					string dataPlaceDirection = "";
					// Only the listed keys are read. Unknown names are ignored, and missing ones
					// keep their defaults: zero, an empty direction and a null font.
					foreach (string key in settingCells.Keys)
					{
						ICell settingCell = settingCells[key];
						switch (key)
						{
						case "LineNumberHeader":
							lineNumberHeader = Convert.ToInt32(settingCell.NumericCellValue);
							break;
						case "DataAreaRowNumber":
							dataAreaRowNumber = Convert.ToInt32(settingCell.NumericCellValue);
							break;
						case "LineNumberFooter":
							lineNumberFooter = Convert.ToInt32(settingCell.NumericCellValue);
							break;
						case "DataNumberOfHorizontal":
							dataNumberOfHorizontal = Convert.ToInt32(settingCell.NumericCellValue);
							break;
						case "DataNumberOfVertical":
							dataNumberOfVertical = Convert.ToInt32(settingCell.NumericCellValue);
							break;
						case "DataPlaceDirection":
							dataPlaceDirection = settingCell.StringCellValue;
							break;
						case "DataSpaceHorizontal":
							dataSpaceHorizontal = Convert.ToInt32(settingCell.NumericCellValue);
							break;
						case "DataSpaceVertical":
							dataSpaceVertical = Convert.ToInt32(settingCell.NumericCellValue);
							break;
						case "CurveTextFont":
							curveTextFont = settingCell.CellStyle.GetFont(workbook);
							break;
						}
					}
					// One page spans the header, data area and footer rows. Example: 3 + 40 + 2 =
					// 45 rows per page.
					int pageRowCount = lineNumberHeader + dataAreaRowNumber + lineNumberFooter;
					// Pages are found by dividing the sample count by the slots per page and
					// rounding up. Example: 25 samples in a 2×6 grid give ceil(25 / 12) = 3 pages.
					int pageCount = Convert.ToInt32(Math.Ceiling((double)gongcheng.Datas.Count * 1.0 / (double)(dataNumberOfHorizontal * dataNumberOfVertical)));
					foreach (string key in dataCells.Keys)
					{
						// Project-level values are read by reflection and go only into header and
						// footer cells. Copies inside the data area are left for per-sample
						// writing. Values that are neither string nor DateTime are skipped.
						if (key == "GongchengBianhao" || key == "ShiyanRiqi" || key == "Caozuozhe")
						{
							object value = gongcheng.GetType().GetProperty(key).GetValue(gongcheng, null);
							if (value is string)
							{
								string text = (string)value;
								foreach (ICell cell in dataCells[key])
								{
									if (cell.RowIndex < lineNumberHeader || cell.RowIndex >= lineNumberHeader + dataAreaRowNumber)
									{
										cell.SetCellValue(text);
									}
								}
								continue;
							}
							if (!(value is DateTime))
							{
								continue;
							}
							DateTime dateTime = (DateTime)value;
							foreach (ICell cell in dataCells[key])
							{
								if (cell.RowIndex < lineNumberHeader || cell.RowIndex >= lineNumberHeader + dataAreaRowNumber)
								{
									cell.SetCellValue(dateTime);
								}
							}
						}
						else if (key == "Now")
						{
							// Header and footer cells named Now receive the time of generation.
							foreach (ICell cell in dataCells[key])
							{
								if (cell.RowIndex < lineNumberHeader || cell.RowIndex >= lineNumberHeader + dataAreaRowNumber)
								{
									cell.SetCellValue(DateTime.Now);
								}
							}
						}
					}
					// Page 0 is the template itself. Each later page copies template row r to page
					// * pageRowCount + r, so header, data area and footer repeat. This runs before
					// writing so the target rows exist. Example: page 2, row 5 with 45 rows per
					// page goes to row 95.
					for (int page = 1; page < pageCount; page++)
					{
						for (int row = 0; row < pageRowCount; row++)
						{
							// Example: page 1, row 0 of 3 pages × 45 rows gives ceil(45 * 100 /
							// 135) = 34%.
							int copyPercent = Convert.ToInt32(Math.Ceiling((double)(page * pageRowCount + row) * 100.0 / (double)(pageCount * pageRowCount)));
							ShowProgress("正在创建数据表格,第" + (page + 1).ToString("D" + pageCount.ToString().Length) + "页,共" + pageCount + "页", copyPercent, (double)copyPercent * 0.3 + 30.0);
							ExcelHelper.CopyRow(workbook, sheet, row, page * pageRowCount + row);
						}
						// Merged regions are recreated only after every row of the page has been
						// copied.
						for (int row = 0; row < pageRowCount; row++)
						{
							ExcelHelper.MergeRowCell(workbook, sheet, row, page * pageRowCount + row);
						}
					}
					List<string> keys = dataCells.Keys.ToList();
					foreach (string key in keys)
					{
						// Progress is based on the position of the key among all keys.
						int writePercent = Convert.ToInt32(Math.Ceiling((keys.IndexOf(key) + 1) * 100.0 / keys.Count));
						ShowProgress("正在写入数据", writePercent, writePercent * 0.3 + 60.0);
						for (int page = 0; page < pageCount; page++)
						{
							for (int horizontal = 0; horizontal < dataNumberOfHorizontal; horizontal++)
							{
								for (int vertical = 0; vertical < dataNumberOfVertical; vertical++)
								{
									// By default the vertical slot varies fastest, so samples fill
									// a column first. Example: 2 across and 6 down, page 1,
									// horizontal 1, vertical 2 gives 12 + 6 + 2 = 20. With "Z" the
									// horizontal slot varies fastest, giving 12 + 2 * 2 + 1 = 17.
									int dataIndex = page * dataNumberOfHorizontal * dataNumberOfVertical + horizontal * dataNumberOfVertical + vertical;
									if (dataPlaceDirection == "Z")
									{
										dataIndex = page * dataNumberOfHorizontal * dataNumberOfVertical + vertical * dataNumberOfHorizontal + horizontal;
									}
									// Slots past the sample total on the last page stay blank.
									if (dataIndex >= gongcheng.TuyangZongshu)
									{
										continue;
									}
									foreach (ICell templateCell in dataCells[key])
									{
										// Header and footer cells were filled earlier, so only
										// data-area template cells are used here.
										if (templateCell.RowIndex < lineNumberHeader || templateCell.RowIndex >= lineNumberHeader + dataAreaRowNumber)
										{
											continue;
										}
										// Only these five keys produce per-sample output; cells
										// for any other data key stay empty.
										if (!(key == "Xuhao") && !(key == "PageNo") && !(key == "TuyangBianhao") && !(key == "ShiyanRiqi") && !(key == "CurveLijingHanliang"))
										{
											continue;
										}
										// The target cell is the template cell shifted down by
										// whole pages and by the spacing per grid step. Example:
										// 45 rows per page, page 1, template row 5, vertical
										// spacing 7, vertical 2 gives 45 + 5 + 14 = 64.
										int rowIndex = pageRowCount * page + templateCell.RowIndex + dataSpaceVertical * vertical;
										int columnIndex = templateCell.ColumnIndex + dataSpaceHorizontal * horizontal;
										ICell targetCell = sheet.GetRow(rowIndex).GetCell(columnIndex);
										Kelifenxi_Dat_Tuyang_Shaixi tuyang = gongcheng.Datas[dataIndex];
										if (key == "Xuhao")
										{
											// This is the one-based sample number across all
											// pages.
											targetCell.SetCellValue(dataIndex + 1);
											continue;
										}
										if (key == "PageNo")
										{
											targetCell.SetCellValue(page + 1);
											continue;
										}
										if (key == "TuyangBianhao" || key == "ShiyanRiqi")
										{
											// The value is read from the sample by reflection. A
											// float is written only when it is positive, a string
											// is written as it stands, and anything else leaves
											// the cell empty.
											PropertyInfo property = tuyang.GetType().GetProperty(key);
											if (!(property != null))
											{
												continue;
											}
											object propertyValue = property.GetValue(tuyang, null);
											if (propertyValue is float)
											{
												float floatValue = (float)propertyValue;
												if (floatValue > 0f)
												{
													targetCell.SetCellValue(floatValue);
													continue;
												}
											}
											if (propertyValue is string)
											{
												string stringValue = (string)propertyValue;
												targetCell.SetCellValue(stringValue);
											}
											continue;
										}
										if (!(key == "CurveLijingHanliang"))
										{
											continue;
										}
										XSSFDrawing drawing = sheet.CreateDrawingPatriarch() as XSSFDrawing;
										// The same anchor is reused for every corner box, so each
										// box starts at the chart's top-left. The Spire pass
										// relies on this to pair boxes with their chart.
										XSSFClientAnchor anchor = GetMergedCellAnchor(sheet, drawing, targetCell) as XSSFClientAnchor;
										XSSFChart chart = drawing.CreateChart(anchor) as XSSFChart;
										chart.SetTitle("粒径含量与粒径关系曲线");
										IScatterChartData<double, double> scatterChartData = chart.ChartDataFactory.CreateScatterChartData<double, double>();
										IValueAxis bottomAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
										bottomAxis.Crosses = AxisCrosses.AutoZero;
										bottomAxis.Orientation = AxisOrientation.MinToMax;
										// Grain size is plotted on a base-10 logarithmic bottom
										// axis.
										bottomAxis.LogBase = 10.0;
										bottomAxis.IsVisible = true;
										IValueAxis leftAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
										leftAxis.Crosses = AxisCrosses.Max;
										leftAxis.IsVisible = true;
										List<double> curveX_Lijings = tuyang.CurveX_Lijings;
										// A log axis cannot show 0, so a leading 0 is replaced.
										// The replacement is the first classification standard
										// larger than the second grain size, or 1.5 times the
										// first standard when none is larger. Unparsable entries
										// count as 0. Example: standards "0.075,0.25,2" with a
										// second point of 0.2 give 0.25.
										if (curveX_Lijings.Count > 1 && curveX_Lijings.First() == 0.0)
										{
											double lj = curveX_Lijings[1];
											List<double> fenleiBiaozhun = gongcheng.RengongFenleiBiaozhun.Split(',').Select(delegate(string p)
											{
												double biaozhun;
												double.TryParse(p, out biaozhun);
												return biaozhun;
											}).ToList();
											double firstLijing = fenleiBiaozhun.FirstOrDefault(p => p > lj);
											if (firstLijing == 0.0)
											{
												firstLijing = fenleiBiaozhun[0] * 1.5;
											}
											curveX_Lijings[0] = firstLijing;
										}
										List<double> curveY_Baifenhanliangs = tuyang.CurveY_Baifenhanliangs;
										// A series is added only with at least two points. Its
										// title "lijinghanliang" is the prefix the Spire pass uses
										// to recognise curves.
										if (curveX_Lijings.Count > 1)
										{
											IChartDataSource<double> xs = DataSources.FromArray(curveX_Lijings.ToArray());
											IChartDataSource<double> ys = DataSources.FromArray(curveY_Baifenhanliangs.ToArray());
											scatterChartData.AddSeries(xs, ys).SetTitle("lijinghanliang");
										}
										chart.Plot(scatterChartData, bottomAxis, leftAxis);
										// The saved template text holds one entry per line in the
										// form "TAG@body". RT, RB, LT and LB choose a corner
										// buffer. Curve sets a switch with "name:1".
										string[] lines = dataTexts[key][dataCells[key].IndexOf(templateCell)].Split('\n');
										StringBuilder rightTop = new StringBuilder();
										StringBuilder rightBottom = new StringBuilder();
										StringBuilder leftTop = new StringBuilder();
										StringBuilder leftBottom = new StringBuilder();
										StringBuilder current = null;
										foreach (string line in lines)
										{
											string[] parts = line.Split('@');
											// Every line must contain '@', because parts[1] is
											// read unconditionally.
											string[] items = parts[1].Split(',');
											// An unknown tag has no case, so current keeps the
											// corner from the previous line and the text goes
											// there.
											switch (parts[0])
											{
											case "RT":
												current = rightTop;
												break;
											case "RB":
												current = rightBottom;
												break;
											case "LT":
												current = leftTop;
												break;
											case "LB":
												current = leftBottom;
												break;
											case "Curve":
												{
													// Curve lines write no text. The three switches are
													// declared outside all loops, so the last value set
													// applies to every chart in the Spire pass.
													current = null;
													string[] curveSetting = parts[1].Split(':');
													switch (curveSetting[0])
													{
													case "显示标题":
														showTitle = curveSetting[1] == "1";
														break;
													case "角落数据背景透明":
														cornerTransparent = curveSetting[1] == "1";
														break;
													case "网格线":
														showGridLine = curveSetting[1] == "1";
														break;
													}
													break;
												}
											}
											if (current != null)
											{
												// Each entry starts on its own line within its
												// corner.
												if (current.Length > 0 && !current.ToString().EndsWith("\n"))
												{
													current.AppendLine();
												}
												string itemName = items[0];
												// A single item is literal text. With more items,
												// the first is a label and each later one is
												// "field$format$unit". Example: "A,B$0.00$mm" gives
												// label A with field B, format 0.00 and unit mm.
												if (items.Length > 1)
												{
													List<string> fieldNames = new List<string>();
													List<string> fieldFormats = new List<string>();
													List<string> fieldUnits = new List<string>();
													for (int itemIndex = 1; itemIndex < items.Length; itemIndex++)
													{
														string fieldFormat = "";
														string fieldUnit = "";
														string[] fieldParts = items[itemIndex].Split('$');
														string fieldName = fieldParts[0];
														if (fieldParts.Length > 1)
														{
															fieldFormat = fieldParts[1];
														}
														if (fieldParts.Length > 2)
														{
															fieldUnit = fieldParts[2];
														}
														fieldNames.Add(fieldName);
														fieldFormats.Add(fieldFormat);
														fieldUnits.Add(fieldUnit);
													}
													current.Append(GetItemDataString(tuyang, itemName, fieldNames, fieldFormats, fieldUnits));
												}
												else
												{
													current.Append(itemName);
												}
											}
										}
										// The corner tag goes on the last line of the text.
										// GetEnd2Code reads it later to position the box.
										XSSFRichTextString richText = null;
										// Each non-empty corner becomes its own rectangle
										// (ShapeType 5) over the chart anchor.
										if (rightTop.Length > 0)
										{
											rightTop.AppendLine();
											rightTop.Append("RT");
											XSSFSimpleShape rightTopShape = drawing.CreateSimpleShape(anchor);
											rightTopShape.ShapeType = 5;
											rightTopShape.SetText(new XSSFRichTextString(rightTop.ToString()));
										}
										if (rightBottom.Length > 0)
										{
											rightBottom.AppendLine();
											rightBottom.Append("RB");
											XSSFSimpleShape rightBottomShape = drawing.CreateSimpleShape(anchor);
											rightBottomShape.ShapeType = 5;
											rightBottomShape.SetText(new XSSFRichTextString(rightBottom.ToString()));
										}
										if (leftTop.Length > 0)
										{
											leftTop.AppendLine();
											leftTop.Append("LT");
											XSSFSimpleShape leftTopShape = drawing.CreateSimpleShape(anchor);
											leftTopShape.ShapeType = 5;
											leftTopShape.SetText(new XSSFRichTextString(leftTop.ToString()));
										}
										// The left-bottom corner goes through richText, but it
										// ends up as the same kind of rectangle as the other
										// corners.
										if (leftBottom.Length > 0)
										{
											leftBottom.AppendLine();
											leftBottom.Append("LB");
											richText = new XSSFRichTextString(leftBottom.ToString());
										}
										if (richText != null)
										{
											XSSFSimpleShape simpleShape = drawing.CreateSimpleShape(anchor);
											simpleShape.ShapeType = 5;
											simpleShape.SetText(richText);
										}
										hasCurve = true;
									}
								}
							}
						}
					}
					// Names are copied to a list first because they are removed while iterating.
					List<string> nameNames = workbook.GetAllNames().Select(n => n.NameName).ToList();
					foreach (string nameName in nameNames)
					{
						workbook.RemoveName(nameName);
					}
					// The settings and notes sheets are dropped from the output.
					workbook.RemoveSheetAt(workbook.GetSheetIndex("设置"));
					workbook.RemoveSheetAt(workbook.GetSheetIndex("标记说明"));
					// The data sheet is made active because the Spire pass works on ActiveSheet.
					workbook.SetActiveSheet(workbook.GetSheetIndex(sheet.SheetName));
					// Output goes in a folder named after the project number under the configured
					// directory.
					string directory = OutExcelKelifenxiShaixiDirectory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "\\";
					if (!Directory.Exists(directory))
					{
						Directory.CreateDirectory(directory);
					}
					int copyIndex = 0;
					string filePath = directory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + ".xlsx";
					// An existing file is never replaced. Example: with X.xlsx and X(1).xlsx
					// present, the output is X(2).xlsx.
					while (File.Exists(filePath))
					{
						copyIndex++;
						filePath = directory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "(" + copyIndex.ToString() + ").xlsx";
					}
					ShowProgress("正在生成文件", null, 90.0);
					FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate);
					workbook.Write(fileStream, true);
					fileStream.Flush();
					fileStream.Close();
					ShowProgress("Excel文件已生成", 100.0, 90.0);
					if (hasCurve)
					{
						ShowProgress("正在优化曲线", 0.0, 90.0);
						// The written file is reopened with Spire.Xls, adjusted and saved back to
						// the same path.
						Spire.Xls.Workbook spireWorkbook = new Spire.Xls.Workbook();
						spireWorkbook.LoadFromFile(filePath);
						Spire.Xls.Worksheet spireSheet = spireWorkbook.ActiveSheet;
						Spire.Xls.Core.IFont textFont = null;
						// With no CurveTextFont setting, boxes use 宋体 at 8 points. Otherwise they
						// use that cell's font name and point size.
						if (curveTextFont == null)
						{
							textFont = spireWorkbook.CreateFont(new System.Drawing.Font("宋体", 8f));
						}
						else
						{
							textFont = spireWorkbook.CreateFont(new System.Drawing.Font(curveTextFont.FontName, Convert.ToSingle(curveTextFont.FontHeightInPoints)));
						}
						for (int shapeIndex = 0; shapeIndex < spireSheet.RectangleShapes.Count; shapeIndex++)
						{
							double shapePercent = (shapeIndex + 1) * 100.0 / spireSheet.RectangleShapes.Count;
							ShowProgress("正在优化曲线", shapePercent, shapePercent * 0.05 + 90.0);
							Spire.Xls.Core.IRectangleShape shape = spireSheet.RectangleShapes[shapeIndex];
							// Non-transparent corners get a white fill and a solid black border.
							if (!cornerTransparent)
							{
								shape.Fill.ForeColor = System.Drawing.Color.White;
								shape.Line.DashStyle = Spire.Xls.ShapeDashLineStyleType.Solid;
								shape.Line.ForeColor = System.Drawing.Color.Black;
							}
							shape.RichText.SetFont(0, shape.RichText.Text.Length - 1, textFont);
							shape.HtmlString = shape.HtmlString;
							shape.RichText.SetFont(0, shape.RichText.Text.Length - 1, textFont);
							// The size is measured after the last font call, so it reflects the
							// final font.
							HKPoint textSize = MeasureRichText(shape.RichText);
							// The box is sized to the text plus padding, scaled by 130/90.
							// Example: text of 90 × 45 gives width 22 + 130 = 152 and height 10 +
							// 65 = 75.
							shape.Width = Convert.ToInt32(22.0 + textSize.X * 130.0 / 90.0);
							shape.Height = Convert.ToInt32(10.0 + textSize.Y * 130.0 / 90.0);
						}
						for (int chartIndex = 0; chartIndex < spireSheet.Charts.Count; chartIndex++)
						{
							double chartPercent = (chartIndex + 1) * 100.0 / spireSheet.Charts.Count;
							ShowProgress("正在优化曲线", chartPercent, chartPercent * 0.05 + 95.0);
							Spire.Xls.Chart spireChart = spireSheet.Charts[chartIndex];
							List<Spire.Xls.Core.IRectangleShape> cornerShapes = new List<Spire.Xls.Core.IRectangleShape>();
							for (int shapeIndex = 0; shapeIndex < spireSheet.RectangleShapes.Count; shapeIndex++)
							{
								// Boxes belong to a chart when their Left and Top equal the
								// chart's. This must run before the chart is moved further down.
								if (spireSheet.RectangleShapes[shapeIndex].Left == spireChart.Left && spireSheet.RectangleShapes[shapeIndex].Top == spireChart.Top)
								{
									cornerShapes.Add(spireSheet.RectangleShapes[shapeIndex]);
								}
							}
							if (showTitle)
							{
								spireChart.ChartTitleArea.Font.Size = 18.0;
								spireChart.ChartTitleArea.Font.FontName = "宋体";
							}
							else
							{
								spireChart.ChartTitle = "";
							}
							// The chart is shrunk by 3 and shifted by 2 inside its anchor.
							spireChart.Width = spireChart.Width - 3;
							spireChart.Height = spireChart.Height - 3;
							spireChart.Top = spireChart.Top + 2;
							spireChart.Left = spireChart.Left + 2;
							spireChart.ChartArea.Border.Color = System.Drawing.Color.Transparent;
							// Curve charts, recognised by the first series name, get fixed ranges:
							// 0–105 in steps of 10 on the value axis and 0.001–300 on the category
							// axis.
							if (spireChart.Series.Count > 0)
							{
								string firstSerieName = spireChart.Series[0].Name;
								if (firstSerieName != null && firstSerieName.StartsWith("lijinghanliang"))
								{
									spireChart.PrimaryValueAxis.MaxValue = 105.0;
									spireChart.PrimaryValueAxis.MinValue = 0.0;
									spireChart.PrimaryValueAxis.MajorUnit = 10.0;
									spireChart.PrimaryCategoryAxis.MaxValue = 300.0;
									spireChart.PrimaryCategoryAxis.MinValue = 0.001;
									spireChart.PrimaryCategoryAxis.HasMinorGridLines = true;
								}
							}
							// Every curve series is drawn as a smoothed black line with small
							// black circle markers.
							for (int serieIndex = 0; serieIndex < spireChart.Series.Count; serieIndex++)
							{
								string serieName = spireChart.Series[serieIndex].Name;
								if (serieName != null && serieName.StartsWith("lijinghanliang"))
								{
									spireChart.Series[serieIndex].SerieType = Spire.Xls.ExcelChartType.ScatterSmoothedLineMarkers;
									spireChart.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerForegroundColor = System.Drawing.Color.Black;
									spireChart.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerStyle = Spire.Xls.ChartMarkerType.Circle;
									spireChart.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerBackgroundColor = System.Drawing.Color.Transparent;
									spireChart.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerSize = 4;
									spireChart.Series[serieIndex].Format.LineProperties.Pattern = Spire.Xls.ChartLinePatternType.Solid;
									spireChart.Series[serieIndex].Format.LineProperties.Color = System.Drawing.Color.Black;
									spireChart.Series[serieIndex].Format.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
								}
							}
							if (showGridLine)
							{
								spireChart.PrimaryValueAxis.MajorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
								spireChart.PrimaryValueAxis.MajorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
								spireChart.PrimaryValueAxis.HasMajorGridLines = true;
								spireChart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
								spireChart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
								spireChart.PrimaryCategoryAxis.HasMajorGridLines = true;
								spireChart.PrimaryValueAxis.MajorTickMark = Spire.Xls.TickMarkType.TickMarkNone;
								spireChart.PrimaryValueAxis.MinorTickMark = Spire.Xls.TickMarkType.TickMarkNone;
								spireChart.PrimaryCategoryAxis.MajorTickMark = Spire.Xls.TickMarkType.TickMarkNone;
								spireChart.PrimaryCategoryAxis.MinorTickMark = Spire.Xls.TickMarkType.TickMarkNone;
								// Minor gridlines are added only on axes that use a log scale.
								if (spireChart.PrimaryValueAxis.IsLogScale)
								{
									spireChart.PrimaryValueAxis.MinorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
									spireChart.PrimaryValueAxis.MinorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
									spireChart.PrimaryValueAxis.HasMinorGridLines = true;
								}
								if (spireChart.PrimaryCategoryAxis.IsLogScale)
								{
									spireChart.PrimaryCategoryAxis.MinorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
									spireChart.PrimaryCategoryAxis.MinorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
									spireChart.PrimaryCategoryAxis.HasMinorGridLines = true;
								}
							}
							foreach (Spire.Xls.Core.IRectangleShape cornerShape in cornerShapes)
							{
								// The corner tag added when the box was built is read back from
								// its text.
								string corner = GetEnd2Code(cornerShape.RichText);
								int left = 0;
								int top = 0;
								if (corner == "LT" || corner == "LB")
								{
									// Left corners sit 58 from the chart's left edge. Right
									// corners end 25 inside its right edge. Example: a chart at
									// Left 100 with Width 500 and a box 150 wide gives 100 + 500 −
									// 150 − 25 = 425.
									left = spireChart.Left + 58;
								}
								else if (corner == "RT" || corner == "RB")
								{
									left = spireChart.Width + spireChart.Left - cornerShape.Width - 25;
								}
								cornerShape.Left = left;
								int leftStep = left;
								// If the position Spire applies ends up past the target, it is
								// stepped back one unit at a time until it is no greater than the
								// target.
								while (cornerShape.Left > left)
								{
									leftStep--;
									cornerShape.Left = leftStep;
								}
								if (corner == "LT" || corner == "RT")
								{
									top = spireChart.Top + 14;
								}
								else if (corner == "RB" || corner == "LB")
								{
									// Top corners sit 14 below the chart's top. Bottom corners end
									// 34 above its bottom edge.
									top = spireChart.Height + spireChart.Top - cornerShape.Height - 34;
								}
								cornerShape.Top = top;
								int topStep = top;
								while (cornerShape.Top > top)
								{
									topStep--;
									cornerShape.Top = topStep;
								}
							}
						}
						// Saves over the file that was just loaded.
						spireWorkbook.Save();
						ShowProgress("Excel文件已生成", 100.0, 100.0);
					}
					else
					{
						ShowProgress("Excel文件已生成", 100.0, 100.0);
					}
					// Returns the path actually written, including any "(n)" suffix.
					return filePath;
				}
				// Reached when the record file held no samples.
				throw new Exception("数据库中没有和模板匹配的数据");
			}
			// Reached only when one of the three input files does not exist.
			return null;
		}
	}
}
