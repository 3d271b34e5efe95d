/*
 * Drives a WPF report panel that lists data nodes in a DataGrid and shows waveform charts for the
 * selected record. The shared state lives in App.GExportIETWordManage: LDataNode holds the rows in
 * display order, each row's DataIndex points into LData, and CurrentSelectIndex names the selected
 * record. Selecting a row writes CurrentSelectIndex and calls UpdateModel, which shows the chart
 * controls that fit the record's InfoType. Column sorting and the four move buttons rewrite
 * LDataNode and each row's Number, then go through RefreshNode, which rebinds the grid, restores
 * the selection and redraws. Row check boxes and a header check box keep a three-state select-all
 * in step with the rows' IsCheckOrNot flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


using Xceed.Wpf.AvalonDock.Layout;

using System.Drawing;
using Color = System.Drawing.Color;
using Microsoft.Win32;

namespace OBDATEC
{
    public partial class ReportView : UserControl
    {
        /// <summary>
        /// Static instances, so one converter object of each kind is shared by every ReportView.
        /// </summary>
        public static DataToStringConverter dataToStringConverter = new DataToStringConverter();
        public static TimeToStringConverter timeToStringConverter = new TimeToStringConverter();

        public ReportView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Sizes the chart controls and shows the current standard. Only in the Export window does
        /// it read LData[CurrentSelectIndex], and unlike UpdateModel it has no bounds check, so
        /// CurrentSelectIndex must already be a valid LData index there.
        /// </summary>
        public void InitDisplay()
        {
            if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.Export)
            {
                Int32 iSelectIndex = App.GExportIETWordManage.CurrentSelectIndex;
                IETDataManage cDataManage = App.GExportIETWordManage.LData[iSelectIndex];
                if (cDataManage.EInfoType == InfoType.Arc)
                {
                    // Each control gets half the grid's ActualHeight, e.g. 600 gives 300 each, so
                    // two visible charts stack to fill it; before layout has run ActualHeight is 0
                    // and so are the heights.
                    CrackWaveCHnOne.Height = WaveGroupGrid.ActualHeight / 2;
                    CrackWaveChnTwo.Height = WaveGroupGrid.ActualHeight / 2;
                }
                else if (cDataManage.EInfoType == InfoType.Single)
                {
                    // The Single and Double branches size the same four controls, since
                    // UpdateModel shows two of them for either type.
                    DoubleWaveChnOne.Height = WaveGroupGrid.ActualHeight / 2;
                    DoubleWaveChnTwo.Height = WaveGroupGrid.ActualHeight / 2;
                    SingleWave.Height = WaveGroupGrid.ActualHeight / 2;
                    SpectrumWave.Height = WaveGroupGrid.ActualHeight / 2;
                }
                else if (cDataManage.EInfoType == InfoType.Double)
                {
                    DoubleWaveChnOne.Height = WaveGroupGrid.ActualHeight / 2;
                    DoubleWaveChnTwo.Height = WaveGroupGrid.ActualHeight / 2;
                    SingleWave.Height = WaveGroupGrid.ActualHeight / 2;
                    SpectrumWave.Height = WaveGroupGrid.ActualHeight / 2;
                }
            }
            // The standard text comes from GIETDataManage rather than the export manager; a
            // CheckBase outside 0 to 3 leaves TB_Standrad's text as it was.
            if (App.GIETDataManage.CProjectMessage.CheckBase == 0)
            {
                TB_Standrad.Text = "当前规程：JGJ/T 411-2017";
            }
            else if (App.GIETDataManage.CProjectMessage.CheckBase == 1)
            {
                TB_Standrad.Text = "当前规程：SL713-2015";
            }
            else if (App.GIETDataManage.CProjectMessage.CheckBase == 2)
            {
                TB_Standrad.Text = "当前规程：T/CECS G: J50-01-2019";
            }
            else if (App.GIETDataManage.CProjectMessage.CheckBase == 3)
            {
                TB_Standrad.Text = "当前规程：ASTM C1383-15";
            }
        }

        //刷新节点树列表
        public void RefreshNode(List<DataNode> dataNodes)
        {
            // Clearing ItemsSource first makes the grid rebind even when the same list instance is
            // passed back in, which the sort and move handlers always do after editing LDataNode
            // in place.
            gDagaGrid.ItemsSource = null;
            gDagaGrid.ItemsSource = dataNodes;
            // Runs before UpdateModel so the grid row marked as selected matches the record the
            // charts are about to draw.
            UpdateCurrentSelectItem();
            UpdateModel();
        }

        /// <summary>
        /// 更新图表显示
        /// </summary>
        public void UpdateModel()
        {
            // Called before the index is read, on every refresh, including when the index turns
            // out to be out of range.
            App.GExportIETWordManage.SwithcProMessage();

            Int32 iSelectIndex = App.GExportIETWordManage.CurrentSelectIndex;
            // An empty LData or an out-of-range index leaves the charts as they were, but
            // exportMessageInfo is still updated below.
            if (App.GExportIETWordManage.LData.Count > 0 &&
                iSelectIndex >= 0 && iSelectIndex < App.GExportIETWordManage.LData.Count)
            {
                IETDataManage cDataManage = App.GExportIETWordManage.LData[iSelectIndex];

                // Arc records use the two crack-wave controls for channels 1 and 2, Single records
                // use the single wave plus its spectrum, and Double records use the two
                // double-wave controls; the other controls are collapsed so they take no space.
                if (cDataManage.EInfoType == InfoType.Arc)
                {
                    CrackWaveCHnOne.Visibility = Visibility.Visible;
                    CrackWaveChnTwo.Visibility = Visibility.Visible;
                    DoubleWaveChnOne.Visibility = Visibility.Collapsed;
                    DoubleWaveChnTwo.Visibility = Visibility.Collapsed;
                    SingleWave.Visibility = Visibility.Collapsed;
                    SpectrumWave.Visibility = Visibility.Collapsed;

                    CrackWaveCHnOne.CurIndex = cDataManage.CDataOperate.CurIndex;
                    CrackWaveChnTwo.CurIndex = cDataManage.CDataOperate.CurIndex;
                    CrackWaveCHnOne.I32CurrentChn = 1;
                    CrackWaveChnTwo.I32CurrentChn = 2;
                    CrackWaveCHnOne.ECrackWaveType = CrackWaveType.Analyse;
                    CrackWaveChnTwo.ECrackWaveType = CrackWaveType.Analyse;
                    // IsReDraw is set only after CurIndex, channel and mode are assigned.
                    CrackWaveCHnOne.IsReDraw = true;
                    CrackWaveChnTwo.IsReDraw = true;
                }
                else if (cDataManage.EInfoType == InfoType.Single)
                {
                    CrackWaveCHnOne.Visibility = Visibility.Collapsed;
                    CrackWaveChnTwo.Visibility = Visibility.Collapsed;
                    DoubleWaveChnOne.Visibility = Visibility.Collapsed;
                    DoubleWaveChnTwo.Visibility = Visibility.Collapsed;
                    SingleWave.Visibility = Visibility.Visible;
                    SpectrumWave.Visibility = Visibility.Visible;

                    SingleWave.CurIndex = cDataManage.CDataOperate.CurIndex;
                    // The spectrum control takes the same CurIndex through INT32CurveIndex rather
                    // than CurIndex.
                    SpectrumWave.INT32CurveIndex = cDataManage.CDataOperate.CurIndex;
                    SingleWave.ESingleWaveType = SingleWaveType.Analyse;
                    SingleWave.IsReDraw = true;
                    SpectrumWave.IsReDraw = true;
                }
                else if (cDataManage.EInfoType == InfoType.Double)
                {
                    CrackWaveCHnOne.Visibility = Visibility.Collapsed;
                    CrackWaveChnTwo.Visibility = Visibility.Collapsed;
                    DoubleWaveChnOne.Visibility = Visibility.Visible;
                    DoubleWaveChnTwo.Visibility = Visibility.Visible;
                    SingleWave.Visibility = Visibility.Collapsed;
                    SpectrumWave.Visibility = Visibility.Collapsed;

                    DoubleWaveChnOne.CurIndex = cDataManage.CDataOperate.CurIndex;
                    DoubleWaveChnTwo.CurIndex = cDataManage.CDataOperate.CurIndex;
                    DoubleWaveChnOne.I32CurrentChn = 1;
                    DoubleWaveChnTwo.I32CurrentChn = 2;
                    DoubleWaveChnOne.EDoubleWaveType = DoubleWaveType.Analyse;
                    DoubleWaveChnTwo.EDoubleWaveType = DoubleWaveType.Analyse;
                    DoubleWaveChnOne.IsReDraw = true;
                    DoubleWaveChnTwo.IsReDraw = true;
                }
            }
            exportMessageInfo.UpdateModel();
        }

        //更新选中
        private void UpdateCurrentSelectItem()
        {
            // Maps the selected LData index back to a grid row by matching DataIndex. If several
            // rows match, the last one wins; if none match, the grid keeps its current selection.
            // Because the lookup is by DataIndex, a row moved by the buttons below stays selected
            // at its new position.
            for (Int32 i = 0; i < App.GExportIETWordManage.LDataNode.Count; i++)
            {
                if (App.GExportIETWordManage.CurrentSelectIndex == App.GExportIETWordManage.LDataNode[i].DataIndex)
                {
                    gDagaGrid.SelectedIndex = i;
                }
            }
        }

        /*-----------------------事件响应------------------------------*/

        private void docpanelSingle_propertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

        }

        private void OnLeft1Closed(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void gridLeft1_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void OnDocPaneChildChanged(object sender, EventArgs e)
        {

        }

        private void SwitchDisplayMode(object sender, EventArgs e)
        {
        }

        private void SP_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 确切位置初始为1：1.5：1.5：1：1：4的数据格列宽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gDagaGrid_Loaded(object sender, RoutedEventArgs e)
        {
            double currentWidth = gDagaGrid.ActualWidth / 10f;
            Colums1.Width = new DataGridLength(currentWidth);
            Colums2.Width = new DataGridLength(currentWidth * 1.5f);
            Colums3.Width = new DataGridLength(currentWidth * 1.5f);
            Colums4.Width = new DataGridLength(currentWidth);
            Colums5.Width = new DataGridLength(currentWidth);
            Colums6.Width = new DataGridLength(currentWidth * 4f);
        }

        private void gDagaGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {

        }

        private void gDagaGrid_SelectCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared, for instance while RefreshNode
            // rebinds, so nothing is updated then.
            DataNode dataNode = (DataNode)gDagaGrid.SelectedItem;
            if (dataNode != null)
            {
                // DataIndex, not the row position, is stored, because rows can be reordered while
                // LData keeps its order.
                App.GExportIETWordManage.CurrentSelectIndex = dataNode.DataIndex;
                UpdateModel();
            }
        }

        /// <summary>
        /// 对datagrid进行排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gDagaGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // The header must be a string. Only the file-name and ID columns are reordered here;
            // any other header skips straight to the refresh.
            String listName = (String)e.Column.Header;
            DataNode[] nodes = App.GExportIETWordManage.LDataNode.ToArray();
            // Keys are sort strings and values are their nodes. Whether two equal-looking keys
            // collide depends on MyDictionaryComparer, and Add throws if the comparer treats a key
            // as already present.
            Dictionary<String, DataNode> sortDictionary = new Dictionary<String, DataNode>(new MyDictionaryComparer());
            if (listName.CompareTo("文件名") == 0 || listName.CompareTo("编号") == 0)
            {
                for (int i = 0; i < App.GExportIETWordManage.LDataNode.Count; i++)
                {
                    String strName = null;
                    if (listName.CompareTo("文件名") == 0)
                    {
                        // Drops the last four characters of the file name, e.g. "A12.dat" becomes
                        // "A12", so the extension doesn't take part in the comparison.
                        strName = nodes[i].FileName.Substring(0, nodes[i].FileName.Length - 4);
                    }
                    else
                    {
                        strName = nodes[i].ID;
                    }
                    sortDictionary.Add(strName, nodes[i]);
                }

                // Keys and Values of one Dictionary enumerate in the same order, so keyList[i] and
                // valueList[i] stay paired, and every swap below moves both lists together to keep
                // it that way.
                List<String> keyList = sortDictionary.Keys.ToList();
                List<DataNode> valueList = sortDictionary.Values.ToList();

                // Bubble sort: each outer pass walks from the end toward i and swaps adjacent
                // pairs whenever ShareElement.CarmpareString returns true for (earlier, later),
                // carrying one element down to position i. The final order is therefore whatever
                // that comparison defines.
                for (int i = 0; i < keyList.Count - 1; ++i)
                {
                    for (int j = keyList.Count - 1; j > i; --j)
                    {
                        if (ShareElement.CarmpareString(keyList[j - 1], keyList[j]))
                        {
                            String tempK = keyList[j];
                            keyList[j] = keyList[j - 1];
                            keyList[j - 1] = tempK;
                            DataNode tempV = valueList[j];
                            valueList[j] = valueList[j - 1];
                            valueList[j - 1] = tempV;
                        }
                    }
                }
                App.GExportIETWordManage.LDataNode.Clear();
                for (int i = 0; i < valueList.Count; i++)
                {
                    // Numbers are rewritten as 1..n in the new row order; the move buttons depend
                    // on this.
                    valueList[i].Number = i + 1;
                    App.GExportIETWordManage.LDataNode.Add(valueList[i]);
                }
            }
            RefreshNode(App.GExportIETWordManage.LDataNode);
            // Marking the event handled stops the DataGrid's built-in column sort, so the row
            // order stays the one written to LDataNode.
            e.Handled = true;
        }

        //根据数据格进行全选or全选
        //取消选择
        private void CB_Unchecked(object sender, RoutedEventArgs e)
        {
            // Both flags start false, so an empty list ends as neither all nor none and the header
            // box goes to the indeterminate state.
            bool isAllSelect = false;//是否全选
            bool isNoneSelect = false;//是否全不选
            // isAllSelect becomes true only when the last row is reached with every row checked,
            // e.g. [T,T,T]; the first unchecked row breaks out with false.
            for (int i = 0; i < App.GExportIETWordManage.LDataNode.Count; i++)
            {
                if (App.GExportIETWordManage.LDataNode[i].IsCheckOrNot == false)
                {
                    isAllSelect = false;
                    break;
                }
                else if ((App.GExportIETWordManage.LDataNode[i].IsCheckOrNot == true) &&
                    (i == App.GExportIETWordManage.LDataNode.Count - 1))
                {
                    isAllSelect = true;
                }
            }
            // Mirror of the loop above: isNoneSelect is true only if no row is checked. For
            // [T,F,T] both flags stay false and the header shows null.
            for (int i = 0; i < App.GExportIETWordManage.LDataNode.Count; i++)
            {
                if (App.GExportIETWordManage.LDataNode[i].IsCheckOrNot == true)
                {
                    isNoneSelect = false;
                    break;
                }
                else if ((App.GExportIETWordManage.LDataNode[i].IsCheckOrNot == false) &&
                    (i == App.GExportIETWordManage.LDataNode.Count - 1))
                {
                    isNoneSelect = true;
                }
            }

            if (isAllSelect || isNoneSelect)
            {
                if (isAllSelect)
                {
                    isSelectAll.IsChecked = true;
                }
                else
                {
                    isSelectAll.IsChecked = false;
                }
            }
            else
            {
                isSelectAll.IsChecked = null;
            }
        }
        //选择
        //全选
        private void CB_Checked(object sender, RoutedEventArgs e)
        {
            bool isAllSelect = false;//是否全选
            // After a row has just been checked, "none selected" cannot hold, so the header is
            // either fully checked or indeterminate; an empty list also gives null.
            for (int i = 0; i < App.GExportIETWordManage.LDataNode.Count; i++)
            {
                if (App.GExportIETWordManage.LDataNode[i].IsCheckOrNot == false)
                {
                    isAllSelect = false;
                    break;
                }
                else if ((App.GExportIETWordManage.LDataNode[i].IsCheckOrNot == true) &&
                    (i == App.GExportIETWordManage.LDataNode.Count - 1))
                {
                    isAllSelect = true;
                }
            }
            if (isAllSelect)
            {
                isSelectAll.IsChecked = true;
            }
            else
            {
                isSelectAll.IsChecked = null;
            }
        }

        /// <summary>
        /// 直接将选定的项移动到第一个
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpToTopClick(object sender, RoutedEventArgs e)
        {
            // Row 0 is already first. Every move handler relies on each row's Number equalling its
            // row position plus one, as the sort handler writes it; otherwise two rows can share a
            // Number and SortedList.Add throws on the duplicate key.
            if (gDagaGrid.SelectedIndex > 0)
            {
                // ToArray copies references to the same DataNode objects, so changing Number here
                // changes the nodes held in LDataNode.
                DataNode[] nodes = App.GExportIETWordManage.LDataNode.ToArray();
                nodes[gDagaGrid.SelectedIndex].Number = 1;
                //大的数字要变成小的数字，所以先反向挤压，再将该数字设为1
                for (int i = 0; i < App.GExportIETWordManage.LDataNode.Count; i++)
                {
                    if (i < gDagaGrid.SelectedIndex)
                    {
                        nodes[i].Number += 1;
                    }
                }
                // SortedList orders its values by key, so rebuilding LDataNode from it puts the
                // rows in Number order.
                SortedList<int, DataNode> sortlist = new SortedList<int, DataNode>();
                for (int i = 0; i < App.GExportIETWordManage.LDataNode.Count; i++)
                {
                    sortlist.Add(nodes[i].Number, nodes[i]);
                }
                IList<DataNode> listDataNode = sortlist.Values;
                App.GExportIETWordManage.LDataNode.Clear();
                for (int i = 0; i < listDataNode.Count; i++)
                {
                    App.GExportIETWordManage.LDataNode.Add(listDataNode[i]);
                }
                RefreshNode(App.GExportIETWordManage.LDataNode);
            }
        }

        /// <summary>
        /// 将选定的项上移一格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpTClick(object sender, RoutedEventArgs e)
        {
            if (gDagaGrid.SelectedIndex > 0)
            {
                DataNode[] nodes = App.GExportIETWordManage.LDataNode.ToArray();
                // Swaps the numbers of the selected row and the one above: with B selected in
                // A,B,C (1,2,3), B becomes 1 and A becomes 2, giving B,A,C.
                nodes[gDagaGrid.SelectedIndex].Number -= 1;
                nodes[gDagaGrid.SelectedIndex - 1].Number = nodes[gDagaGrid.SelectedIndex].Number + 1;
                SortedList<int, DataNode> sortlist = new SortedList<int, DataNode>();
                for (int i = 0; i < App.GExportIETWordManage.LDataNode.Count; i++)
                {
                    sortlist.Add(nodes[i].Number, nodes[i]);
                }
                IList<DataNode> listDataNode = sortlist.Values;
                App.GExportIETWordManage.LDataNode.Clear();
                for (int i = 0; i < listDataNode.Count; i++)
                {
                    App.GExportIETWordManage.LDataNode.Add(listDataNode[i]);
                }
                RefreshNode(App.GExportIETWordManage.LDataNode);
            }
        }

        private void DownClick(object sender, RoutedEventArgs e)
        {
            // The last row cannot move down. With B selected in A,B,C, B becomes 3 and C becomes
            // 2, giving A,C,B.
            if (gDagaGrid.SelectedIndex >= 0 && gDagaGrid.SelectedIndex < App.GExportIETWordManage.LDataNode.Count - 1)
            {
                DataNode[] nodes = App.GExportIETWordManage.LDataNode.ToArray();
                nodes[gDagaGrid.SelectedIndex].Number += 1;
                nodes[gDagaGrid.SelectedIndex + 1].Number = nodes[gDagaGrid.SelectedIndex].Number - 1;
                SortedList<int, DataNode> sortlist = new SortedList<int, DataNode>();
                for (int i = 0; i < App.GExportIETWordManage.LDataNode.Count; i++)
                {
                    sortlist.Add(nodes[i].Number, nodes[i]);
                }
                IList<DataNode> listDataNode = sortlist.Values;
                App.GExportIETWordManage.LDataNode.Clear();
                for (int i = 0; i < listDataNode.Count; i++)
                {
                    App.GExportIETWordManage.LDataNode.Add(listDataNode[i]);
                }
                RefreshNode(App.GExportIETWordManage.LDataNode);
            }
        }

        /// <summary>
        /// 直接将选定的项移动到最后一个
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DownToBottomClick(object sender, RoutedEventArgs e)
        {
            // Example with A,B,C,D and B selected (index 1): B becomes 4, C and D drop to 2 and 3,
            // A stays 1, so the order is A,C,D,B.
            if (gDagaGrid.SelectedIndex >= 0 && gDagaGrid.SelectedIndex != App.GExportIETWordManage.LDataNode.Count - 1)
            {
                DataNode[] nodes = App.GExportIETWordManage.LDataNode.ToArray();
                nodes[gDagaGrid.SelectedIndex].Number = App.GExportIETWordManage.LDataNode.Count;
                //小的数字要变成大的数字，所以先反向挤压，再将该数字设为数据大小
                for (int i = 0; i < App.GExportIETWordManage.LDataNode.Count; i++)
                {
                    if (i > gDagaGrid.SelectedIndex)
                    {
                        nodes[i].Number -= 1;
                    }
                }
                SortedList<int, DataNode> sortlist = new SortedList<int, DataNode>();
                for (int i = 0; i < App.GExportIETWordManage.LDataNode.Count; i++)
                {
                    sortlist.Add(nodes[i].Number, nodes[i]);
                }
                IList<DataNode> listDataNode = sortlist.Values;
                App.GExportIETWordManage.LDataNode.Clear();
                for (int i = 0; i < listDataNode.Count; i++)
                {
                    App.GExportIETWordManage.LDataNode.Add(listDataNode[i]);
                }
                RefreshNode(App.GExportIETWordManage.LDataNode);
            }
        }

        private void IsSelectAll_Click(object sender, RoutedEventArgs e)
        {
            //bool?是允许为null的bool类型，bool只允许为true和false
            //三种情况：null表示选中了部分项，false表示没有选中任何项，true表示将所有项都选中了
            bool? nextSelect = isSelectAll.IsChecked;
            // Only a fully checked header checks every row; false and the indeterminate null both
            // clear every row.
            if (nextSelect == true)
            {
                for (int i = 0; i < App.GExportIETWordManage.LDataNode.Count; i++)
                {
                    App.GExportIETWordManage.LDataNode[i].IsCheckOrNot = true;
                }
            }
            else
            {
                for (int i = 0; i < App.GExportIETWordManage.LDataNode.Count; i++)
                {
                    App.GExportIETWordManage.LDataNode[i].IsCheckOrNot = false;
                }
            }
            // Rebinds so the row check boxes show the flags just written.
            RefreshNode(App.GExportIETWordManage.LDataNode);
        }

        private void ReportView_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
