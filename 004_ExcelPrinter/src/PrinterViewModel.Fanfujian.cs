/*
 * Turns a fixed-layout binary txt export and an xlsx template into a filled, paginated report,
 * then restyles its charts. The txt header is parsed once, and each record is parsed on its own
 * task and gathered under a lock. Named ranges in the template mark data cells on the sheet 数据 and
 * option cells on the sheet 设置. The first page block is filled with header and footer values and
 * copied once per extra page, and each record is then written into its slot, with charts and
 * corner text boxes drawn at the slot's anchor cell. NPOI writes the file, and a Spire.Xls pass
 * then reopens it to size the boxes, style the charts and place the boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Core;

using ExcelPrinter.BLL;
using ExcelPrinter.Model.Fanfujian;

using ExcelPrinter.Tools;
using NPOI.SS.UserModel;
using NPOI.SS.UserModel.Charts;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using Spire.Xls;
using IFont = NPOI.SS.UserModel.IFont;
using ExcelPrinter.Model;
namespace ExcelPrinter
{
	public partial class PrinterViewModel : PropertyChangedBase
	{
        /// <summary>
        /// Returns the path of the new xlsx file, or null when either the txt file or the template
        /// file does not exist. Throws when the txt holds no records, and lets exceptions from the
        /// parse tasks reach the caller.
        /// </summary>
        private string ToFanfujianExcel()
        {
         
				// Both the header parse and every record parse decode text with this GB2312
				// encoding.
				Encoding encode = Encoding.GetEncoding("GB2312");
				if (File.Exists(FileTxtPath) && File.Exists(FileExcelPath))
				{
					bool hasGraph = false;
					List<byte> fileBytes = File.ReadAllBytes(FileTxtPath).ToList();
					Fanfujian_Txt_Gongcheng gongcheng = ExcelPrinter.BLL.ByteToModel.GetFanfujian_Txt_Gongcheng(encode, fileBytes);
                       
                    
                        // The version is set to 1 whatever the header held, so both version
                        // switches below always take case 1.
                        gongcheng.Version = 1;
                    
					// The record area starts at byte 81, and each record is 4249 bytes long, so
					// record j starts at 81 + j × 4249. For example, record 2 starts at 81 + 8498
					// = 8579.
					int indexP = 81;
					int dataLength = 0;
					switch (gongcheng.Version)
					{
						case 1:
							dataLength = 4249;
							break;

					}
					ShowProgress("txt文件加载中...", 0.0, 0.0);
					// One task per record. The loop index is passed as task state (j) instead of
					// being captured, so each task gets its own index and not the final value of
					// k.
					List<Task> tasks = new List<Task>();
					for (int k = 0; k < gongcheng.TuyangZongshu; k++)
					{

						switch (gongcheng.Version)
						{

							case 1:
								tasks.Add(Task.Factory.StartNew((j) =>
								{
									var tuyang = ExcelPrinter.BLL.ByteToModel.GetFanfujian_Txt_Tuyang(encode, fileBytes, indexP + (int)j * dataLength, (int)j);
									// Tasks finish in any order and List<T> is not thread-safe, so
									// every Add goes through the shared lock.
									lock (lockObject)
									{
										gongcheng.Txt_Tuyangs.Add(tuyang);
									}
								}, k));


								break;
						}

					}
					// Polls until every task has completed and the list holds TuyangZongshu
					// records. The loop spins while reporting progress instead of blocking.
					while (tasks.Exists(p => !p.IsCompleted) || gongcheng.Txt_Tuyangs.Count < gongcheng.TuyangZongshu)
					{
						// Task.WaitAll rethrows a faulted task's exception as an
						// AggregateException, which ends the method.
						if (tasks.Any(p => p.IsFaulted)) Task.WaitAll(tasks.ToArray());

						int completedCount = tasks.Count(p => p.IsCompleted);
						int value1 = Convert.ToInt32(Math.Ceiling(completedCount * 100.0 / tasks.Count));
						// The counter is zero-padded to the width of the total, so 7 of 120 shows
						// as "007/120". The overall progress runs from 0 to 30 in this phase.
						ShowProgress("txt加载中..." + completedCount.ToString("D" + tasks.Count.ToString().Length) + "/" + tasks.Count, value1, value1 * 0.3);

					}

					ShowProgress("txt文件加载中...", 100.0, 30.0);
					// Records were added in completion order, so they are sorted back into
					// ascending ShunxuIndex order before pages are laid out.
					gongcheng.Txt_Tuyangs.Sort(new StringNumberComparer<Fanfujian_Txt_Tuyang>(p => p.ShunxuIndex, StringNumberComparer<Fanfujian_Txt_Tuyang>.DirectionType.ASC));
					ShowProgress("数据模板加载中...", null, 30.0);

					XSSFWorkbook workbook = null;
					// The template is read fully into memory, so the file on disk is not held open
					// and is never written to.
					workbook = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(FileExcelPath)));
					Dictionary<string, List<ICell>> nameToCells = new Dictionary<string, List<ICell>>();
					Dictionary<string, List<string>> nameToTemplates = new Dictionary<string, List<string>>();
					Dictionary<string, ICell> settingNameToValueCell = new Dictionary<string, ICell>();
					// Each workbook name that belongs to 数据 or 设置 is recorded. For data names this
					// means every cell it refers to and that cell's original text, which serves as
					// a template. For settings names it means only the first referenced cell.
					for (int j = 0; j < workbook.NumberOfNames; j++)
					{
						IName name = workbook.GetNameAt(j);
						// A name whose sheet cannot be read keeps this default and is treated as a
						// data name.
						string SheetName = "数据";
						try
						{
							SheetName = name.SheetName;
						}
						catch (Exception e)
						{
						}
						if (SheetName == "数据" || SheetName == "设置")
						{
							List<ICell> cells = new List<ICell>();
							List<string> templates = new List<string>();

							// Comma-separated references let one name mark several cells. Each
							// referenced sheet, row and cell must exist in the template, or GetRow
							// or GetCell yields null.
							foreach (string celladdress in name.RefersToFormula.Split(','))
							{
								CellReference cellReference = new CellReference(celladdress);
								ICell cell = workbook.GetSheet(cellReference.SheetName).GetRow(cellReference.Row).GetCell(cellReference.Col);
								cells.Add(cell);
								templates.Add(cell.ToString());
								// Data cells are cleared after their text is saved as a template,
								// so placeholder text does not reach the output.
								if (SheetName == "数据")
									cell.SetCellValue("");
							}
							if (SheetName == "数据")
							{
								nameToCells.Add(name.NameName, cells);
								nameToTemplates.Add(name.NameName, templates);

							}
							else if (SheetName == "设置")
							{
								// Dictionary.Add throws if the same name text is met twice.
								settingNameToValueCell.Add(name.NameName, cells[0]);

							}
						}
					}
					XSSFSheet dataSheet = workbook.GetSheet("数据") as XSSFSheet;
					// An empty record list skips all output and ends in the exception at the
					// bottom of the method.
					if (gongcheng.Txt_Tuyangs.Count > 0)
					{
						int lineNumberHeader = 0;
						int lineNumberData = 0;
						int lineNumberFooter = 0;
						int DataNumberOfHorizontal = 0;
						int DataNumberOfVertical = 0;
						int DataSpaceHorizontal = 0;
						int DataSpaceVertical = 0;
						IFont curveTextFont = null;

						bool displayTitle = true;
						bool displayBackgroundTransparent = true;
						bool displayGridline = true;
						string dataPlaceDirection = "";
						// Setting names not listed here are ignored. Numeric settings are rounded
						// to int by Convert.ToInt32. Settings that are missing stay 0, "" or null.
						foreach (string settingName in settingNameToValueCell.Keys)
						{
							var settingValueCell = settingNameToValueCell[settingName];
							switch (settingName)
							{
								case "LineNumberHeader":
									lineNumberHeader = Convert.ToInt32(settingValueCell.NumericCellValue);
									continue;
								case "DataAreaRowNumber":
									lineNumberData = Convert.ToInt32(settingValueCell.NumericCellValue);
									continue;
								case "LineNumberFooter":
									lineNumberFooter = Convert.ToInt32(settingValueCell.NumericCellValue);
									continue;
								case "DataNumberOfHorizontal":
									DataNumberOfHorizontal = Convert.ToInt32(settingValueCell.NumericCellValue);
									continue;
								case "DataNumberOfVertical":
									DataNumberOfVertical = Convert.ToInt32(settingValueCell.NumericCellValue);
									continue;
								case "DataPlaceDirection":
									dataPlaceDirection = settingValueCell.StringCellValue; continue;
								case "DataSpaceHorizontal":
									DataSpaceHorizontal = Convert.ToInt32(settingValueCell.NumericCellValue);
									continue;
								case "DataSpaceVertical":
									DataSpaceVertical = Convert.ToInt32(settingValueCell.NumericCellValue);
									continue;
								case "CurveTextFont":
									curveTextFont = settingValueCell.CellStyle.GetFont(workbook);
									continue;


							}
						}

						// Height in rows of one page block. For example, 3 header rows, 20 data
						// rows and 2 footer rows give 25.
						int rowMergerNumber = lineNumberHeader + lineNumberData + lineNumberFooter;
						// Pages needed when each page holds Horizontal × Vertical slots. For
						// example, 13 records on a 2 × 3 grid give ceil(13 / 6) = 3 pages. If
						// either count is 0, the quotient is infinity and Convert.ToInt32 throws
						// OverflowException.
						int pageNumber = Convert.ToInt32(Math.Ceiling(gongcheng.Txt_Tuyangs.Count * 1.0 / (DataNumberOfHorizontal * DataNumberOfVertical)));



						// Fills header and footer cells of the first block only. The page copy
						// below runs after this, which is how every page gets these values. Names
						// not listed here are left for the data loop.
						foreach (string settingName in nameToCells.Keys)
						{
							

							switch (settingName)
							{
								case "GongchengBianhao":
								case "ShiyanRiqi":
								case "Caozuozhe":
								case "Shidu":
								case "Wendu":

									// The data name must match a property of the header model by
									// exact name. Only string and DateTime values are written, and
									// any other type leaves the cells blank.
									var proValue = gongcheng.GetType().GetProperty(settingName).GetValue(gongcheng, null);

									if (proValue is string value1)
									{

										foreach (var cell in nameToCells[settingName])
										{
											// Only cells above the data rows or below them count
											// as header or footer. Data-row cells with the same
											// name are left for the per-record loop.
											if (cell.RowIndex < lineNumberHeader || cell.RowIndex >= lineNumberHeader + lineNumberData)
											{
												cell.SetCellValue(value1);
											}


										}

									}
									else if (proValue is DateTime value2)
									{

										foreach (var cell in nameToCells[settingName])
										{
											if (cell.RowIndex < lineNumberHeader || cell.RowIndex >= lineNumberHeader + lineNumberData)
											{
												cell.SetCellValue(value2);
											}


										}

									}


									break;

								// Each generated report is stamped with the time it was built.
								case "Now":
									foreach (var cell in nameToCells[settingName])
									{
										if (cell.RowIndex < lineNumberHeader || cell.RowIndex >= lineNumberHeader + lineNumberData)
										{
											cell.SetCellValue(DateTime.Now);
										}


									}
									break;


							}


						}

						//创建表格
						for (int astIndex = 1; astIndex < pageNumber; astIndex++)
						{
							//创建行
							for (int rowIndex = 0; rowIndex < rowMergerNumber; rowIndex++)
							{
								// Pages 1 and up are copies of rows 0 to rowMergerNumber − 1,
								// shifted by one block each. With 25 rows, page index 2 covers
								// rows 50–74. The overall progress runs from 30 to 60 here.
								int value1 = Convert.ToInt32(Math.Ceiling((astIndex * rowMergerNumber + rowIndex) * 100.0 / (pageNumber * rowMergerNumber)));
								ShowProgress("正在创建数据表格,第" + (astIndex + 1).ToString("D" + pageNumber.ToString().Length) + "页,共" + pageNumber + "页", value1, value1 * 0.3 + 30);
								ExcelHelper.CopyRow(workbook, dataSheet, rowIndex, astIndex * rowMergerNumber + rowIndex);

							}
							// Merged regions are copied only after all rows of the page exist.
							for (int rowIndex = 0; rowIndex < rowMergerNumber; rowIndex++)
							{
								ExcelHelper.MergeRowCell(workbook, dataSheet, rowIndex, astIndex * rowMergerNumber + rowIndex);
							}
						}

						// Pass order is by data name, then page, then slot. The overall progress
						// moves from 60 to 90 as each name finishes.
						List<string> settingNames = nameToCells.Keys.ToList();


						// Receives one record each time a chart is created. The styling pass reads
						// tuyangs[i] for the i-th chart, so every CreateChart must be paired with
						// exactly one Add.
						List<Fanfujian_Txt_Tuyang> tuyangs = new List<Fanfujian_Txt_Tuyang>();
						foreach (string templateName in settingNames)
						{
							double value1 = Convert.ToInt32(Math.Ceiling((settingNames.IndexOf(templateName) + 1) * 100.0 / (settingNames.Count)));
							ShowProgress("正在写入数据", value1, value1 * 0.3 + 60);
							for (int astIndex = 0; astIndex < pageNumber; astIndex++)
							{
								for (int sheijiIndex = 0; sheijiIndex < DataNumberOfHorizontal; sheijiIndex++)
								{
									for (int tuyangIndex = 0; tuyangIndex < DataNumberOfVertical; tuyangIndex++)
									{
										// By default, records fill a slot column top to bottom
										// before the next column. With a 2 × 3 grid on page 0,
										// slot (horizontal 1, vertical 0) gets record 3.
										int datasIndex = astIndex * DataNumberOfHorizontal * DataNumberOfVertical + sheijiIndex * DataNumberOfVertical + tuyangIndex;
										// With "Z", records fill across a row first instead, so
										// the same slot gets record 1.
										if (dataPlaceDirection == "Z")
											datasIndex = astIndex * DataNumberOfHorizontal * DataNumberOfVertical + tuyangIndex * DataNumberOfHorizontal + sheijiIndex;
										// On the last page, slots past the final record stay as
										// copied from the template.
										if (datasIndex < gongcheng.TuyangZongshu)
										{
											foreach (var cell in nameToCells[templateName])
											{
												// Only template cells inside the data rows of the
												// first block are placed per record.
												if (cell.RowIndex >= lineNumberHeader && cell.RowIndex < lineNumberHeader + lineNumberData)
												{
													switch (templateName)
													{
														case "Xuhao":
														case "PageNo":
														case "GongchengBianhao":
														case "TuyangBianhao":
														case "Shidu":
														case "Wendu":
														case "CurveJianyingliWeiyi":
														case "CurveKangjianQiangduChuizhiYali":
															// The target cell is the template cell shifted by
															// the page offset and by the slot spacing. With
															// 25-row pages, page 1, template row 5, a vertical
															// spacing of 6 and vertical slot 2, the row is 25 +
															// 5 + 12 = 42. That row and cell must exist after
															// copying.
															int createRowIndex = rowMergerNumber * (astIndex) + cell.RowIndex + DataSpaceVertical * tuyangIndex;
															int createColumnIndex = cell.ColumnIndex + DataSpaceHorizontal * sheijiIndex;
															string cellTemplate = nameToTemplates[templateName][nameToCells[templateName].IndexOf(cell)];
															var targetCell = dataSheet.GetRow(createRowIndex).GetCell(createColumnIndex);
															var data = gongcheng.Txt_Tuyangs[datasIndex];
															switch (templateName)
															{
																case "Xuhao":
																	// Xuhao is the 1-based record number across all
																	// pages, and PageNo is the 1-based page.
																	targetCell.SetCellValue(datasIndex + 1.0);
																	break;
																case "PageNo":
																	targetCell.SetCellValue(astIndex + 1.0);
																	break;
																case "GongchengBianhao":
																case "TuyangBianhao":
																case "Shidu":
																case "Wendu":
																	// The value is read from the record property named
																	// exactly like the template name. A missing property
																	// leaves the cell unchanged.
																	var pro = data.GetType().GetProperty(templateName);
																	if (pro != null)
																	{
																		object obj = pro.GetValue(data, null);
																		switch (obj)
																		{
																			// A float that is zero or negative is not written,
																			// and neither is a value of any other type. The
																			// continue moves on to the next template cell, so
																			// such cells stay blank.
																			case float floatValue:
																				if (floatValue > 0)
																				{
																					targetCell.SetCellValue(floatValue);
																					break;
																				}
																				continue;
																			case string stringValue:
																				targetCell.SetCellValue(stringValue);
																				break;
																			default:
																				continue;
																		}
																	}
																	break;
																case "CurveJianyingliWeiyi":
																	#region 设置曲线

																	XSSFDrawing drawing1 = dataSheet.CreateDrawingPatriarch () as XSSFDrawing;

																	// The first chart, a second chart and the corner
																	// boxes all use this one anchor. The styling pass
																	// later matches boxes to a chart by equal Left and
																	// Top, which depends on this shared anchor.
																	XSSFClientAnchor anchorCu1 = GetMergedCellAnchor (dataSheet, drawing1, targetCell) as XSSFClientAnchor;

																	XSSFChart chartkQIANGDU1 = drawing1.CreateChart (anchorCu1) as XSSFChart;
																	chartkQIANGDU1.SetTitle("剪应力与剪切位移关系曲线");
																	var chartkQIANGDUData1 = chartkQIANGDU1.ChartDataFactory.CreateScatterChartData<double, double>();
																	var bottomAxisKQIANGDU1 = chartkQIANGDU1.ChartAxisFactory.CreateValueAxis(NPOI.SS.UserModel.Charts.AxisPosition.Bottom);
																	bottomAxisKQIANGDU1.IsVisible = true;
																	var leftAxisKQIANGDU1 = chartkQIANGDU1.ChartAxisFactory.CreateValueAxis(NPOI.SS.UserModel.Charts.AxisPosition.Left);
																	leftAxisKQIANGDU1.Crosses = NPOI.SS.UserModel.Charts.AxisCrosses.AutoZero;
																	leftAxisKQIANGDU1.IsVisible = true;
																	// Each shear run gets up to four series, one per row
																	// of its 2-D arrays. The first dimension of
																	// Jianyinglis must therefore not exceed 4.
																	for (int cishu = 0; cishu < data.JianqieCishu; cishu++)
																	{
																		// Each run starts at x = cishu × 10, so run 0 starts
																		// at 0 and run 1 at 10, and the runs sit side by
																		// side on one axis. Displacements are added to that
																		// offset.
																		List<double>[] weiyisStd = new[]
																		{
																			new List<double> {cishu * 10}, new List<double> {cishu * 10},
																			new List<double> {cishu * 10}, new List<double> {cishu * 10}
																		};

																		// Every series starts from a stress of 0 at the
																		// run's start.
																		List<double>[] jianyingliLists = new[]
																		{
																			new List<double> {0}, new List<double> {0},
																			new List<double> {0}, new List<double> {0},
																		};
																		
																		for (int rowIndex = 0; rowIndex <
																			data.TuyangItems[cishu].Jianyinglis.GetLength(0);
																			rowIndex++)
																		{
																			for (int columIndex = 0;
																			     columIndex <
																			     data.TuyangItems[cishu].Jianyinglis.GetLength(1);
																			     columIndex++)
																			{
																				// A zero displacement ends a row. Points after it
																				// are not read.
																				if (data.TuyangItems[cishu]
																						.JianqieWeiyis[rowIndex,
																						columIndex] == 0)
																					break;
																				weiyisStd[rowIndex]
																					.Add(cishu * 10 +
																					     data.TuyangItems[cishu]
																						     .JianqieWeiyis[
																							     rowIndex,
																							     columIndex]);
																				jianyingliLists[rowIndex].Add(
																					data.TuyangItems[cishu]
																						.Jianyinglis[rowIndex,
																							columIndex]);


																			}

																			// A count above 1 means at least one measured point
																			// follows the starting point.
																			if (weiyisStd[rowIndex].Count > 1)
																			{
																				// Points after the last positive stress are cut off.
																				// Stresses [0, 5, 8, 0] keep the first three points,
																				// and a row with no positive stress adds no series.
																				int boundLastIndex = jianyingliLists[rowIndex]
																					.FindLastIndex(p => p > 0);
																				if (boundLastIndex > -1)
																				{


																					weiyisStd[rowIndex] = weiyisStd[rowIndex]
																						.GetRange(0, boundLastIndex + 1);
																					jianyingliLists[rowIndex] =
																						jianyingliLists[rowIndex].GetRange(
																							0, boundLastIndex + 1);

																					var xLiuliangs =
																						DataSources.FromArray(
																							weiyisStd[rowIndex].ToArray());
																					var weiyis =
																						DataSources.FromArray(
																							jianyingliLists[rowIndex]
																								.ToArray());
																					var series =
																						chartkQIANGDUData1.AddSeries(xLiuliangs,
																							weiyis);

																					// The title is the prefix followed by the 1-based
																					// run and row numbers, so run 1, row 2 gives
																					// "jianyingliweiyi12". The styling pass chooses the
																					// format by this prefix.
																					series.SetTitle("jianyingliweiyi" +
																					                (cishu + 1) +
																					                (rowIndex + 1));
																				}
																			}


																		}

																	}

																	tuyangs.Add(data);
																	 chartkQIANGDU1.Plot(chartkQIANGDUData1,bottomAxisKQIANGDU1,leftAxisKQIANGDU1);
#region 自定义内容
																	// Each line of the cell's original text has the form
																	// KEY@..., and a line without '@' makes objInfo[1]
																	// throw. KEY is RT, RB, LT or LB for a corner text,
																	// or Curve for a chart option.
																	string settingItem = nameToTemplates[templateName][nameToCells[templateName].IndexOf(cell)];
																	string[] settingItems = settingItem.Split('\n');
																	//自定义格式规则:
																	//obj@prototypeType,targetname
																	//obj为需要修改格式的对象
																	//prototypeType为原始数据类型,如果不填则默认为propertyType类型
																	//targetname为对象修改后的显示名称
																	//角标显示规则：$1$2$,$1负数,$2原始数据倍率.
																	//角标显示规则：^1^2^,$1负数,$2原始数据倍率.
																	StringBuilder rightTopSb = new StringBuilder();
																	StringBuilder rightBottomSb = new StringBuilder();
																	StringBuilder leftTopSb = new StringBuilder();
																	StringBuilder leftBottomSb = new StringBuilder();
																	StringBuilder selectSb = null;
																	foreach (var settingItem1 in settingItems)
																	{
																		string[] objInfo = settingItem1.Split('@');
																		string[] propertyData = objInfo[1].Split(',');
																		// A key that is not listed leaves selectSb as it
																		// was, so its line joins the text of the last corner
																		// chosen. After a Curve line, or before any corner
																		// line, it is dropped.
																		switch (objInfo[0])
																		{
																			case "RT": selectSb = rightTopSb; break;
																			case "RB": selectSb = rightBottomSb; break;
																			case "LT": selectSb = leftTopSb; break;
																			case "LB": selectSb = leftBottomSb; break;
																			case "Curve":
																				selectSb = null;
																				string[] curveInfo = objInfo[1].Split(':');
																				switch (curveInfo[0])
																				{
																					// Curve options are locals of the whole method, so
																					// the last value read for any chart applies to every
																					// chart in the styling pass. Only "1" turns an
																					// option on.
																					case "显示标题": displayTitle = curveInfo[1] == "1"; break;
																					case "角落数据背景透明": displayBackgroundTransparent = curveInfo[1] == "1"; break;
																					case "网格线": displayGridline = curveInfo[1] == "1"; break;
																				}

																				break;


																		}

																		// Text after '@' splits on commas. The first part is
																		// shown as is, and each further part has the form
																		// name$tag$special, with missing parts passed on as
																		// empty strings.
																		if (selectSb != null)
																		{
																			if (selectSb.Length > 0)
																				selectSb.AppendLine();
																			string target = propertyData[0];
																			if (propertyData.Length > 1)
																			{
																				List<string> tagItemStds = new List<string>();
																				List<string> specialCharStds = new List<string>();
																				List<string> nameStds = new List<string>();
																				for (int itemIndex = 1; itemIndex < propertyData.Length; itemIndex++)
																				{
																					string tagItemStd = "";
																					string specialCharStd = "";
																					// For example, "Nianjuli_Fengzhi$1" gives the name
																					// "Nianjuli_Fengzhi", the tag "1" and an empty
																					// special part.
																					string[] tagItemSpecialCharNames = propertyData[itemIndex].Split('$');

																					string name = tagItemSpecialCharNames[0];
																					if (tagItemSpecialCharNames.Length > 1)
																						tagItemStd = tagItemSpecialCharNames[1];
																					if (tagItemSpecialCharNames.Length > 2)
																						specialCharStd = tagItemSpecialCharNames[2];
																					tagItemStds.Add(tagItemStd);
																					specialCharStds.Add(specialCharStd);
																					nameStds.Add(name);
																				}
																				selectSb.Append(GetItemDataString(data, target,
																					nameStds, tagItemStds, specialCharStds));
																			}
																			else
																			{
																				selectSb.Append(target);
																			}
																		}
																	}

																	// richText only records whether any corner has text.
																	// Each non-empty corner gets its own box below.
																	XSSFRichTextString richText = null;
																	if (rightTopSb.Length > 0)
																	{
																		// The corner key is added as the last line of the
																		// text. GetEnd2Code reads it back to decide
																		// where the box is placed.
																		rightTopSb.AppendLine();
																		rightTopSb.Append("RT");
																		richText = new XSSFRichTextString(rightTopSb.ToString());
																	}

																	if (rightBottomSb.Length > 0)
																	{
																		rightBottomSb.AppendLine();
																		rightBottomSb.Append("RB");
																		richText = new XSSFRichTextString(rightBottomSb.ToString());
																	}

																	if (leftTopSb.Length > 0)
																	{
																		leftTopSb.AppendLine();
																		leftTopSb.Append("LT");
																		richText = new XSSFRichTextString(leftTopSb.ToString());
																	}

																	if (leftBottomSb.Length > 0)
																	{
																		leftBottomSb.AppendLine();
																		leftBottomSb.Append("LB");
																		richText = new XSSFRichTextString(leftBottomSb.ToString());
																	}

																	if (richText != null)
																	{
																		foreach (var cornerSb in new[] { rightTopSb, rightBottomSb, leftTopSb, leftBottomSb })
																		{
																			if (cornerSb.Length == 0)
																				continue;
																			// Every box starts at the chart's anchor. The
																			// styling pass later moves it into its corner.
																			var sShape = drawing1.CreateSimpleShape(anchorCu1);
																			sShape.ShapeType = 5;
																			sShape.SetText(new XSSFRichTextString(cornerSb.ToString()));
																		}
																	}

#endregion
																	// Marks that the file needs the Spire pass after it
																	// is written.
																	hasGraph = true;




																	#endregion		

															#region 设置曲线
																	// A second chart at the same anchor supplies the
																	// evenly spaced axis for the shear runs. Its line is
																	// hidden in the styling pass.
																	XSSFChart chartkQIANGDU = drawing1.CreateChart(anchorCu1) as XSSFChart;
																	var chartkQIANGDUData = chartkQIANGDU.ChartDataFactory.CreateLineChartData<double, double>();
																	var bottomAxisKQIANGDU = chartkQIANGDU.ChartAxisFactory.CreateValueAxis(NPOI.SS.UserModel.Charts.AxisPosition.Bottom);
																	bottomAxisKQIANGDU.IsVisible = true;
																	var leftAxisKQIANGDU = chartkQIANGDU.ChartAxisFactory.CreateValueAxis(NPOI.SS.UserModel.Charts.AxisPosition.Left);
																	leftAxisKQIANGDU.Crosses = NPOI.SS.UserModel.Charts.AxisCrosses.AutoZero;
																	leftAxisKQIANGDU.IsVisible = true;
																	List<double> bottomValues = new List<double>();
																	for (int cishu = 0; cishu < data.JianqieCishu; cishu++)
																	{
																		// Five ticks per run plus a final one. With
																		// JianqieCishu = 2 this gives 0, 2, …, 18, 20, which
																		// is 11 points and matches the 11 category labels
																		// set later.
																		bottomValues.AddRange(new double[]
																		{
																			cishu * 10, cishu * 10 + 2,
																			cishu * 10 + 4, cishu * 10 + 6, cishu * 10 + 8
																		});
																	}
																	// Adds the closing tick at the end of the last run.
																	bottomValues.Add(data.JianqieCishu*10);
																	var xxxLiuliangsKQIANGDU =
																		DataSources.FromArray(bottomValues.ToArray());
																	var weiyisKQIANGDU =
																		DataSources.FromArray(bottomValues.ToArray());
																	var seriesKQIANGDU = chartkQIANGDUData.AddSeries(
																		xxxLiuliangsKQIANGDU, weiyisKQIANGDU);
																	seriesKQIANGDU.SetTitle("jianyingliweiyiAxis");

																	chartkQIANGDU.Plot(chartkQIANGDUData, bottomAxisKQIANGDU, leftAxisKQIANGDU);

																	tuyangs.Add(data);
																	#endregion
																	break;
																case "CurveKangjianQiangduChuizhiYali":
																	// Draws shear values against pressures. Each
																	// pressure adds single-point series for the Fengzhis
																	// value and the Canzhis value, and fitted lines are
																	// added when their parameters are set.
																	XSSFDrawing drawing = dataSheet.CreateDrawingPatriarch () as XSSFDrawing;

																	XSSFClientAnchor anchorCu = GetMergedCellAnchor (dataSheet, drawing, targetCell) as XSSFClientAnchor;

																	XSSFChart chartQIANDU = drawing.CreateChart (anchorCu) as XSSFChart;
																	chartQIANDU.SetTitle("抗剪强度与垂直压力关系曲线");
																	var chartQIANDUData = chartQIANDU.ChartDataFactory.CreateScatterChartData<double, double>();
																	var bottomAxis = chartQIANDU.ChartAxisFactory.CreateValueAxis(NPOI.SS.UserModel.Charts.AxisPosition.Bottom);
																	bottomAxis.IsVisible = true;
																	var leftAxis = chartQIANDU.ChartAxisFactory.CreateValueAxis(NPOI.SS.UserModel.Charts.AxisPosition.Left);
																	leftAxis.Crosses = NPOI.SS.UserModel.Charts.AxisCrosses.AutoZero;
																	leftAxis.IsVisible = true;
																	for (int times = 0; times < data.Yalis.Length; times++)
																	 {
																		 List<double> xLiuliangs=new List<double> ();
																		 // A point is drawn only when both the pressure and
																		 // the value are positive, so unused entries add no
																		 // series.
																		 if (data.Yalis[times] > 0 && data.Fengzhis[times] > 0)
																		 {
																			 List<double> fengzhis = new List<double>();
																			 xLiuliangs.Add(data.Yalis[times]);
																			 fengzhis.Add(data.Fengzhis[times]);
																			 var xSeries =
																				 DataSources.FromArray(xLiuliangs.ToArray());
																			 var ySeries =
																				 DataSources.FromArray(fengzhis.ToArray());
																			 var seriesQianDu =
																				 chartQIANDUData.AddSeries(xSeries, ySeries);

																			 seriesQianDu.SetTitle("kangjianqianduchuizhiyali_fengzhi" + (times + 1));
																		 }
																		 if (data.Yalis[times] > 0 && data.Canzhis[times] > 0)
																		 {
																			 List<double> canzhis = new List<double>();
																			 xLiuliangs.Clear();
																			 xLiuliangs.Add(data.Yalis[times]);
																			 canzhis.Add(data.Canzhis[times]);
																			 var xSeries =
																				 DataSources.FromArray(xLiuliangs.ToArray());
																			 var ySeries =
																				 DataSources.FromArray(canzhis.ToArray());
																			 var seriesQianDu =
																				 chartQIANDUData.AddSeries(xSeries, ySeries);

																			 seriesQianDu.SetTitle("kangjianqianduchuizhiyali_canzhi" + (times + 1));
																		 }

																	 }
																	if (data.Nianjuli_Fengzhi>0||data.Mocajiao_Fengzhi>0)
																	{
																		var xSeries = DataSources.FromArray(new List<double>{0,data.Yalis.Max()}.ToArray());
																		// The fitted line runs from x = 0 to the largest
																		// pressure, with y = c + tan(φ)·x and φ in degrees.
																		// With c = 10, φ = 30° and a largest pressure of
																		// 400, the end point is about 10 + 0.577 × 400 ≈
																		// 240.9.
																		List<double> fuzhus = new List<double> { data.Nianjuli_Fengzhi,Math.Tan(data.Mocajiao_Fengzhi*Math.PI/180.0)*data.Yalis.Max()+data.Nianjuli_Fengzhi};
																		var ySeries =DataSources.FromArray(fuzhus.ToArray());
																		var seriesFuzhu = chartQIANDUData.AddSeries(xSeries,
																			ySeries);


																		seriesFuzhu.SetTitle("kangjianqianduchuizhiyali_fuzhu_fengzhi");
																	}
																	if (data.Nianjuli_Canzhi > 0 || data.Mocajiao_Canzhi > 0)
																	{
																		var xSeries = DataSources.FromArray(new List<double> { 0, data.Yalis.Max() }.ToArray());
																		List<double> fuzhus = new List<double> { data.Nianjuli_Canzhi, Math.Tan(data.Mocajiao_Canzhi * Math.PI / 180.0) * data.Yalis.Max() + data.Nianjuli_Canzhi };
																		var ySeries = DataSources.FromArray(fuzhus.ToArray());
																		var seriesFuzhu = chartQIANDUData.AddSeries(xSeries,
																			ySeries);


																		seriesFuzhu.SetTitle("kangjianqianduchuizhiyali_fuzhu_canzhi");
																	}
																	tuyangs.Add(data);
																	
																#region 自定义内容
																	 // The corner text is parsed here by the same rules
																	 // as for the shear chart, from this cell's own
																	 // template text.
																	 chartQIANDU.Plot(chartQIANDUData,bottomAxis,leftAxis);
																	 settingItem = nameToTemplates[templateName][nameToCells[templateName].IndexOf(cell)];
																	 settingItems = settingItem.Split('\n');
																	//自定义格式规则:
																	//obj@prototypeType,targetname
																	//obj为需要修改格式的对象
																	//prototypeType为原始数据类型,如果不填则默认为propertyType类型
																	//targetname为对象修改后的显示名称
																	//角标显示规则：$1$2$,$1负数,$2原始数据倍率.
																	//角标显示规则：^1^2^,$1负数,$2原始数据倍率.
																	 rightTopSb = new StringBuilder();
																	 rightBottomSb = new StringBuilder();
																	 leftTopSb = new StringBuilder();
																	 leftBottomSb = new StringBuilder();
																	 selectSb = null;
																	foreach (var settingItem1 in settingItems)
																	{
																		string[] objInfo = settingItem1.Split('@');
																		string[] propertyData = objInfo[1].Split(',');
																		switch (objInfo[0])
																		{
																			case "RT": selectSb = rightTopSb; break;
																			case "RB": selectSb = rightBottomSb; break;
																			case "LT": selectSb = leftTopSb; break;
																			case "LB": selectSb = leftBottomSb; break;
																			case "Curve":
																				selectSb = null;
																				string[] curveInfo = objInfo[1].Split(':');
																				switch (curveInfo[0])
																				{
																					case "显示标题": displayTitle = curveInfo[1] == "1"; break;
																					case "角落数据背景透明": displayBackgroundTransparent = curveInfo[1] == "1"; break;
																					case "网格线": displayGridline = curveInfo[1] == "1"; break;
																				}

																				break;


																		}

																		if (selectSb != null)
																		{
																			if (selectSb.Length > 0)
																				selectSb.AppendLine();
																			string target = propertyData[0];
																			if (propertyData.Length > 1)
																			{
																				List<string> tagItemStds = new List<string>();
																				List<string> specialCharStds = new List<string>();
																				List<string> nameStds = new List<string>();
																				for (int itemIndex = 1; itemIndex < propertyData.Length; itemIndex++)
																				{
																					string tagItemStd = "";
																					string specialCharStd = "";
																					string[] tagItemSpecialCharNames = propertyData[itemIndex].Split('$');

																					string name = tagItemSpecialCharNames[0];
																					if (tagItemSpecialCharNames.Length > 1)
																						tagItemStd = tagItemSpecialCharNames[1];
																					if (tagItemSpecialCharNames.Length > 2)
																						specialCharStd = tagItemSpecialCharNames[2];
																					tagItemStds.Add(tagItemStd);
																					specialCharStds.Add(specialCharStd);
																					nameStds.Add(name);
																				}
																				selectSb.Append(GetItemDataString(data, target,
																					nameStds, tagItemStds, specialCharStds));
																			}
																			else
																			{
																				selectSb.Append(target);
																			}
																		}
																	}

																	  richText = null;
																	if (rightTopSb.Length > 0)
																	{
																		rightTopSb.AppendLine();
																		rightTopSb.Append("RT");
																		richText = new XSSFRichTextString(rightTopSb.ToString());
																	}

																	if (rightBottomSb.Length > 0)
																	{
																		rightBottomSb.AppendLine();
																		rightBottomSb.Append("RB");
																		richText = new XSSFRichTextString(rightBottomSb.ToString());
																	}

																	if (leftTopSb.Length > 0)
																	{
																		leftTopSb.AppendLine();
																		leftTopSb.Append("LT");
																		richText = new XSSFRichTextString(leftTopSb.ToString());
																	}

																	if (leftBottomSb.Length > 0)
																	{
																		leftBottomSb.AppendLine();
																		leftBottomSb.Append("LB");
																		richText = new XSSFRichTextString(leftBottomSb.ToString());
																	}

																	if (richText != null)
																	{
																		foreach (var cornerSb in new[] { rightTopSb, rightBottomSb, leftTopSb, leftBottomSb })
																		{
																			if (cornerSb.Length == 0)
																				continue;
																			var sShape = drawing.CreateSimpleShape(anchorCu);
																			sShape.ShapeType = 5;
																			sShape.SetText(new XSSFRichTextString(cornerSb.ToString()));
																		}
																	}
#endregion
																	hasGraph = true;

																	break;
															}
															break;
													}
												}
											}
										}

							

									}

								}
							}
						}

						// Template names are removed so the output has no named ranges. Copying
						// the names first into a list keeps removal from changing the collection
						// being enumerated.
						var names1 = workbook.GetAllNames();
						foreach (var sss in names1.Select (p => p.NameName).ToList ())
							workbook.RemoveName(sss);

						// The settings sheet and the 标记说明 sheet are removed from the output.
						workbook.RemoveSheetAt(workbook.GetSheetIndex("设置"));
						workbook.RemoveSheetAt(workbook.GetSheetIndex("标记说明"));

						// The data sheet is made active because the Spire pass works on the
						// ActiveSheet.
						workbook.SetActiveSheet(workbook.GetSheetIndex(dataSheet.SheetName));

						//保存
						string newFilePath = OutExcelFanfujianDirectory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "\\";
						// The output goes into a subfolder named after the GongchengBianhao,
						// created on first use.
						if (!Directory.Exists(newFilePath))
						{
							Directory.CreateDirectory(newFilePath);
						}
						int outfanfujianRepeatNo = 0;

						string oldName =
							newFilePath +
							CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) +
							".xlsx";
						// Existing files are never overwritten. "X.xlsx" becomes "X(1).xlsx", then
						// "X(2).xlsx", until a free name is found.
						while (File.Exists(oldName))
						{
							outfanfujianRepeatNo++;
							oldName = newFilePath +CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) +"("+outfanfujianRepeatNo+")"+
										".xlsx";
							
						}
						newFilePath = oldName;
					
						ShowProgress("正在生成文件", null, 3 * 30.0);
						FileStream file1 = new FileStream(newFilePath, FileMode.OpenOrCreate);
						// The stream is kept open by the write call, so it is flushed and closed
						// here.
						workbook.Write(file1, true);
						file1.Flush();
						file1.Close();

						ShowProgress("Excel文件已生成", 100.0, 3 * 30.0);
						// Only reports with charts are reopened with Spire.Xls. The boxes are
						// handled from 90 to 95 percent and the charts from 95 to 100.
						if (hasGraph)
						{
							#region 优化曲线内容
							double value2 = 0;
							ShowProgress("正在优化曲线", 0.0, 3 * 30.0);
							Spire.Xls.Workbook targetWorkbook = new Spire.Xls.Workbook();
							targetWorkbook.LoadFromFile(newFilePath);
							Spire.Xls.Worksheet targetWorksheet = targetWorkbook.ActiveSheet;
                           
							Spire.Xls.Core.IFont fontStd = null;
							// Without a CurveTextFont setting, box text is 宋体 8 pt. Otherwise it
							// uses the font name and size of that setting cell's style.
							if (curveTextFont == null)
							{
								fontStd = targetWorkbook.CreateFont(new System.Drawing.Font("宋体", 8f));
							} else 
							fontStd = targetWorkbook.CreateFont(new System.Drawing.Font(curveTextFont.FontName, Convert.ToSingle(curveTextFont.FontHeightInPoints)));
							
							for (int rectangleIndex = 0;
								rectangleIndex < targetWorksheet.RectangleShapes.Count;
								rectangleIndex++)
							{
								value2 = (rectangleIndex + 1) * 100.0/targetWorksheet.RectangleShapes.Count;
								ShowProgress("正在优化曲线", value2, value2 * 0.05 + 3 * 30.0);
								Spire.Xls.Core.IRectangleShape recShapeTitle = targetWorksheet.RectangleShapes[rectangleIndex];

								if (!displayBackgroundTransparent)
								{
									recShapeTitle.Fill.ForeColor = System.Drawing.Color.White;

									 recShapeTitle.Line.DashStyle = ShapeDashLineStyleType.Solid;
									 recShapeTitle.Line.ForeColor = Color.Black;
								}
								// The font is applied, the HTML text is reassigned, and then the
								// font is applied again.
								recShapeTitle.RichText.SetFont(0, recShapeTitle.RichText.Text.Length - 1, fontStd);
								recShapeTitle.HtmlString = recShapeTitle.HtmlString;
								recShapeTitle.RichText.SetFont(0, recShapeTitle.RichText.Text.Length - 1, fontStd);
								var width1 = recShapeTitle.Width;
								var height = recShapeTitle.Height;
								var size1 = MeasureRichText(recShapeTitle.RichText);
								// Boxes are sized from the measured text plus a margin. A measured
								// width of 90 gives 22 + 90 × 130 / 90 = 152.
								var newWidth = Convert.ToInt32(22 + size1.X * 130.0 / 90.0);
								recShapeTitle.Width = newWidth;
								var newHeight = Convert.ToInt32(10 + size1.Y * 130.0 / 90.0);
								recShapeTitle.Height = newHeight;
							}

							for (int i = 0; i < targetWorksheet.Charts.Count; i++)
							{
								value2 = (i+1) * 100.0 / targetWorksheet.Charts.Count;
								ShowProgress("正在优化曲线", value2, value2 * 0.05 + 95.0);
								Spire.Xls.Chart chartTarget = targetWorksheet.Charts[i];
								// The boxes for this chart are found by identical Left and Top.
								// This has to happen before the chart is shifted a few lines
								// below.
								List<Spire.Xls.Core.IRectangleShape> targetShapes =
									new List<Spire.Xls.Core.IRectangleShape>();
								for (var g = 0; g < targetWorksheet.RectangleShapes.Count; g++)
								{
									if (targetWorksheet.RectangleShapes[g].Left == chartTarget.Left &&
									    targetWorksheet.RectangleShapes[g].Top == chartTarget.Top)
									{
										targetShapes.Add(targetWorksheet.RectangleShapes[g]);
									}
								}

								// The title flag comes from the last Curve line read.
								if (displayTitle)
								{
								
									chartTarget.ChartTitleArea.Font.Size = 18;
									chartTarget.ChartTitleArea.Font.FontName = "宋体";

								}

								else
									chartTarget.ChartTitle = "";
								
								// The chart is shrunk by 3 and moved by 2 so it sits inside its
								// anchor area.
								chartTarget.Width -= 3;
								chartTarget.Height -= 3;
								chartTarget.Top += 2;
								chartTarget.Left += 2;

								chartTarget.ChartArea.Border.Color = System.Drawing.Color.Transparent;
								// The chart kind is taken from the name of its first series, and a chart
								// without series is not scaled. The exact name
								// "jianyingliweiyiAxis" must be tested before the
								// "jianyingliweiyi" prefix, or the axis chart would be styled as a
								// data chart.
								switch (chartTarget.Series.Count > 0 ? chartTarget.Series[0].Name : null)
								{

									case string _ when(chartTarget.Series[0].Name.StartsWith("kangjianqianduchuizhiyali")):
										double bottomMax = tuyangs[i].Fengzhis.Max();
										// The value-axis maximum is the largest Fengzhis value
										// plus 20%, rounded up to a multiple of 10. For example,
										// 83 becomes 99.6, then 100.
										bottomMax = Math.Ceiling(bottomMax * 1.2 / 10) * 10;
										var siderMax = tuyangs[i].Yalis.Max();
										chartTarget.PrimaryValueAxis.MaxValue = bottomMax;
										chartTarget.PrimaryValueAxis.MinValue = 0;
										chartTarget.PrimaryCategoryAxis.MaxValue = siderMax;
										chartTarget.PrimaryCategoryAxis.MinValue = 0;
										break;
									case "jianyingliweiyiAxis":
										double bottomMax1 = tuyangs[i].Fengzhis.Max();
										bottomMax1 = Math.Ceiling(bottomMax1 * 1.2 / 10) * 10;
										var siderMax1 = tuyangs[i].JianqieCishu;
										
										chartTarget.PrimaryValueAxis.MaxValue = bottomMax1;
										chartTarget.PrimaryValueAxis.MinValue = 0;
									
										chartTarget.PrimaryValueAxis.MajorGridLines.Delete ();
										chartTarget.PrimaryValueAxis.MinorGridLines.Delete ();
										chartTarget.PrimaryValueAxis.Font.Color = Color.Black;
										chartTarget.PrimaryValueAxis.Font.FontName = "宋体";
										chartTarget.PrimaryCategoryAxis.MajorGridLines.Delete ();
										chartTarget.PrimaryCategoryAxis.MinorGridLines.Delete ();
										chartTarget.PrimaryCategoryAxis.AxisBetweenCategories = false;
										chartTarget.PrimaryCategoryAxis.Font.Color = Color.Black;
										chartTarget.PrimaryCategoryAxis.Font.FontName = "宋体";
										// One "0 2 4 6 8" group per run plus a closing "10", which
										// matches the point count of the axis series.
										List<Object> categoryLabels = new List<Object>();
										for(int index=0;index<tuyangs[i].JianqieCishu;index++)
											categoryLabels.AddRange(new []{"0","2","4","6","8"});
										categoryLabels.Add("10");
										chartTarget.PrimaryCategoryAxis.EnteredDirectlyCategoryLabels = categoryLabels.ToArray();
										chartTarget.PrimaryCategoryAxis.LabelFrequency = 1;
										chartTarget.ChartArea.Fill.FillType = Spire.Xls.ShapeFillType.NoFill;
										chartTarget.PlotArea.Fill.FillType = ShapeFillType.NoFill;
										 
										break;
								    // Labels on the data chart are made transparent, leaving the
								    // labels of the axis chart drawn at the same anchor. The
								    // category range spans 10 units per run.
								    case string _ when (chartTarget.Series[0].Name.StartsWith("jianyingliweiyi")):
								        double bottomMax2 = tuyangs[i].Fengzhis.Max();
								        bottomMax2 = Math.Ceiling(bottomMax2 * 1.2 / 10) * 10;
								        var siderMax2 = tuyangs[i].JianqieCishu*10;
								        chartTarget.PrimaryValueAxis.MaxValue = bottomMax2;
								        chartTarget.PrimaryValueAxis.MinValue = 0;
								        chartTarget.PrimaryValueAxis.Font.Color = Color.Transparent;
								        chartTarget.PrimaryValueAxis.Font.FontName = "宋体";
								        chartTarget.PrimaryCategoryAxis.MaxValue = siderMax2;
								        chartTarget.PrimaryCategoryAxis.MinValue = 0;
								        chartTarget.PrimaryCategoryAxis.MinorUnit = 1;
								        chartTarget.PrimaryCategoryAxis.MajorUnit = 2;
								        chartTarget.PrimaryCategoryAxis.Font.Color = Color.Transparent;
								        chartTarget.PrimaryCategoryAxis.Font.FontName = "宋体";
								        break;

								}
						
								// Every chart's value axis shows two decimals.
								chartTarget.PrimaryValueAxis.NumberFormat = "0.00";
								for (var serieIndex = 0;
									serieIndex < chartTarget.Series.Count;
									serieIndex++)

								{
									// Series are styled by title prefix. The "_fuzhu" prefix is
									// tested before the shorter prefix that also matches it, and
									// the exact axis title before the "jianyingliweiyi" prefix.
									switch (chartTarget.Series[serieIndex].Name)
									{
										case var _ when (chartTarget.Series[serieIndex].Name.StartsWith("kangjianqianduchuizhiyali_fuzhu")):
											chartTarget.Series[serieIndex].SerieType = Spire.Xls.ExcelChartType.ScatterLineMarkers;
											chartTarget.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerForegroundColor = System.Drawing.Color.Black;
											chartTarget.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerStyle = Spire.Xls.ChartMarkerType.None;
											chartTarget.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerBackgroundColor = System.Drawing.Color.Transparent;
											chartTarget.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerSize = 4;
											chartTarget.Series[serieIndex].Format.LineProperties.Pattern = Spire.Xls.ChartLinePatternType.Solid;
											chartTarget.Series[serieIndex].Format.LineProperties.Color = Color.Black;
											chartTarget.Series[serieIndex].Format.LineProperties.Weight = ChartLineWeightType.Narrow;
											break;
										case var _ when (chartTarget.Series[serieIndex].Name.StartsWith("kangjianqianduchuizhiyali")):
											chartTarget.Series[serieIndex].SerieType = Spire.Xls.ExcelChartType.ScatterLineMarkers;
											chartTarget.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerForegroundColor = System.Drawing.Color.Black;
											chartTarget.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerStyle = Spire.Xls.ChartMarkerType.Circle;
											chartTarget.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerBackgroundColor = System.Drawing.Color.Transparent;
											chartTarget.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerSize = 4;
											chartTarget.Series[serieIndex].Format.LineProperties.Pattern = Spire.Xls.ChartLinePatternType.Solid;
											chartTarget.Series[serieIndex].Format.LineProperties.Color = Color.Black;
											chartTarget.Series[serieIndex].Format.LineProperties.Weight = ChartLineWeightType.Narrow;
											break;
										// The axis series draws no line, so it adds ticks and
										// labels without a visible curve.
										case "jianyingliweiyiAxis":

											chartTarget.Series[serieIndex].Format.LineProperties.Pattern =
												Spire.Xls.ChartLinePatternType.None;
											break;
										case var _ when (chartTarget.Series[serieIndex].Name.StartsWith("jianyingliweiyi")):
											chartTarget.Series[serieIndex].SerieType = Spire.Xls.ExcelChartType.ScatterSmoothedLine;
											chartTarget.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerForegroundColor = System.Drawing.Color.Black;
											chartTarget.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerStyle = Spire.Xls.ChartMarkerType.None;
											chartTarget.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerBackgroundColor = System.Drawing.Color.Transparent;
											chartTarget.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerSize = 4;
											chartTarget.Series[serieIndex].Format.LineProperties.Pattern = Spire.Xls.ChartLinePatternType.Solid;
											chartTarget.Series[serieIndex].Format.LineProperties.Color = Color.Black;
											chartTarget.Series[serieIndex].Format.LineProperties.Weight = ChartLineWeightType.Narrow;
											break;
									}
								}
								#region 有xy轴网格线

								// With gridlines on, tick marks are removed. Minor gridlines are
								// added only on a log-scale value axis.
								if (displayGridline)
								{
									chartTarget.PrimaryValueAxis.MajorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
									chartTarget.PrimaryValueAxis.MajorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
									chartTarget.PrimaryValueAxis.HasMajorGridLines = true;
									chartTarget.PrimaryCategoryAxis.MajorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
									chartTarget.PrimaryCategoryAxis.MajorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
									chartTarget.PrimaryCategoryAxis.HasMajorGridLines = true;
									chartTarget.PrimaryValueAxis.MajorTickMark = TickMarkType.None;
									chartTarget.PrimaryValueAxis.MinorTickMark = TickMarkType.None;
									chartTarget.PrimaryCategoryAxis.MajorTickMark=TickMarkType.None;
									chartTarget.PrimaryCategoryAxis.MinorTickMark = TickMarkType.None;
									if (chartTarget.PrimaryValueAxis.IsLogScale)
									{
										chartTarget.PrimaryValueAxis.MinorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
										chartTarget.PrimaryValueAxis.MinorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
										chartTarget.PrimaryValueAxis.HasMinorGridLines = true;
									}
								}
								#endregion
								foreach (var targetShape in targetShapes)
								{
									//腳邊浮動框放置位置規則
									var shapeType = GetEnd2Code(targetShape.RichText);
									// The corner key is read from the box's last line. An unknown
									// key leaves the box at Left 0 and Top 0.
									int leftStd = 0;
									int rightStd = 0;
									switch (shapeType) {
										case "LT":
										case "LB": leftStd = chartTarget.Left + 58; break;
										case "RT":
										case "RB": leftStd = chartTarget.Width + chartTarget.Left - targetShape.Width - 25; break;

									}

									targetShape.Left = leftStd;
									// If the stored Left ends above the requested value, the
									// request is lowered one unit at a time until the stored Left
									// no longer exceeds leftStd.
									for (var  f= leftStd - 1; targetShape.Left > leftStd; f--)
										targetShape.Left = f;
									// Top corners sit 14 below the chart top. Bottom corners end
									// 34 above the chart bottom, so a chart at Top 50 with Height
									// 300 and a 60-high box gives 50 + 300 − 60 − 34 = 256.
									switch (shapeType)
									{
										case "LT":
										case "RT": rightStd = chartTarget.Top+14; break;
										case "RB":
										case "LB": rightStd = chartTarget.Height + chartTarget.Top - targetShape.Height - 34; break;

									}
									targetShape.Top = rightStd;
									for (var f = rightStd - 1; targetShape.Top > rightStd; f--)
										targetShape.Top = f;

								}
							}

							// The restyled workbook is saved over the file just written, so the
							// returned path points to the final result.
							targetWorkbook.Save();
							#endregion
							ShowProgress("Excel文件已生成", 100.0, 100.0);
						}
						else
						{
							ShowProgress("Excel文件已生成", 100.0, 100.0);
						}
						return newFilePath;
					}
					// Reached when the txt file yields no records.
					throw new Exception("数据库中没有和模板匹配的数据");
				}

			// Reached only when the txt file or the template file does not exist.
			return null;
        }
	}
}
