/*
 * Builds a receipt in two parts. getPreItemList places the header with absolute y positions, using
 * the integer third argument of PrintItem. getPrintItemList then lays out the item table, charges
 * and footer as rows, each opening with an item passed true. getBodyY returns 126, the y of the
 * header's closing separator, which links the two lists. The body uses a 10-point face and wider
 * column positions than a 9-point layout, and getPageLineCount returns 500.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor.impl{
    public class BSP8CUSCPrintProcessor:PrintProcessAdapter{

        /// <summary>
        /// The fonts share a face and differ only in size: 16 for the venue name and place number,
        /// 12 for the charge rows and greeting, and 10 for the rest.
        /// </summary>
        private Font chamberFont=new Font("宋体",16,FontStyle.Regular,GraphicsUnit.Point,134);
        private Font yearFont=new Font("宋体",12,FontStyle.Regular,GraphicsUnit.Point,134);
        private Font textFont=new Font("宋体",10,FontStyle.Regular,GraphicsUnit.Point,134);

        public BSP8CUSCPrintProcessor(){
        }

        public override string getIdentifier(){
            return "CUNN";
        }

        /// <summary>
        /// Header items carry explicit y values of 0, 26, 46, 72, 90, 108 and 126, so their order
        /// in the list does not set their vertical position.
        /// </summary>
        public override ArrayList getPreItemList(){
            ArrayList items=new ArrayList();
            //会所名称
            Row row=(Row)content.getRowsByScope("chamber")[0];
            string chamberName=row.getCellText("chamberName");
            int chamberNameLength=chamberName.Length;
            // Centring counts at most 12 characters: x=(12-len)*130/12. A 6-character name gives
            // 780/12=65, and 12 or more characters give 0.
            if(chamberNameLength>12){
                chamberNameLength=12;
            }
            int chamberNameX=(12-chamberNameLength)*130/12;
            items.Add(new PrintItem(chamberName,chamberNameX,0,chamberFont));            
            //分隔符--------------------------------------
            items.Add(new PrintItem("--------------------------------------",0,26,textFont));                    
            row=(Row)content.getRowsByScope("balancesheet")[0];
            
            //结算后的座位
            string balanceid=row.Id;
            string placeNo=row.getCellText("place_no");
            // A place number over 12 characters is cut to 12 and gets "..." appended, so at most
            // 15 characters print. place_no must not be null.
            if(placeNo.Length>12){
                placeNo=placeNo.Substring(0,12);
                placeNo+="...";
            }
            items.Add(new PrintItem(placeNo,0,46,chamberFont));
            //结算时间
            string balance_time=row.getCellText("balance_time");
            // Drops the first 5 characters of a time longer than 10. The settler name and time
            // share one line, separated by a space.
            if(balance_time!=null&&balance_time.Length>10){
                balance_time=balance_time.Substring(5);                
            }
            items.Add(new PrintItem("结算人/时间："+row.getCellText("balemp_name")+" "+balance_time,0,72,textFont));
            items.Add(new PrintItem("消费单："+row.getCellText("consumesheet_no"),0,90,textFont));
            //结算单号
            items.Add(new PrintItem("结算单："+balanceid,0,108,textFont));
            items.Add(new PrintItem("--------------------------------------",0,126,textFont));            
            return items;
        }

        
        /// <summary>
        /// Only address and phone are taken from the chamber row. All other values come from the
        /// first balancesheet row, read before the table is built.
        /// </summary>
        public override ArrayList getPrintItemList(){
            string input_discount="";
            string balance_sum="";
            string servicefee_sum="";
            string service_rate="";
            ArrayList items=new ArrayList();
            Row row=(Row)content.getRowsByScope("chamber")[0];
            string address=row.getCellText("address");
            string telphone=row.getCellText("telphone");    

            row=(Row)content.getRowsByScope("balancesheet")[0];
            string balancesheet_id=row.Id;
            input_discount=row.getCellText("input_discount");
            row.getCellText("discount_sum");
            row.getCellText("zero");
            servicefee_sum=row.getCellText("servicefee_sum");
            service_rate=row.getCellText("service_rate");
            balance_sum=row.getCellText("balance_sum");
            row.getCellText("cal_sum");
            // The table header row, followed by one row per sheetdetail entry.
            items.Add(new PrintItem("序号",0,true,textFont));
            items.Add(new PrintItem("菜品",50,false,textFont));
            items.Add(new PrintItem("数量",130,false,textFont));
            items.Add(new PrintItem("应收金额",178,false,textFont));        
            // Suite items print * without consuming a number. Post-increment starts ordinary items
            // at 1, and discounted ones get a trailing #.
            int index=1;
            ArrayList sheetdetails=content.getRowsByScope("sheetdetail");
            foreach(Row detailrow in sheetdetails){
                string issuititem_flag=detailrow.getCellText("issuititem_flag");
                if ((issuititem_flag!=null)&&issuititem_flag.Equals("Y")){//总单菜是*号表示
                    items.Add(new PrintItem("*",0,true,textFont));     
                }else{
                    string isdiscount_flag=detailrow.getCellText("isdiscount_flag");
                    if ((isdiscount_flag!=null)&&isdiscount_flag.Equals("Y")){                
                        items.Add(new PrintItem(index+++"#",0,true,textFont));        
                    }else{
                        items.Add(new PrintItem(index+++"",0,true,textFont));        
                    }
                }
                string consumeitem_name=detailrow.getCellText("consumeitem_name");
                // Names are cut to 6 characters. Quantity prints alone at x 114, without a unit.
                if(consumeitem_name.Length>6){
                    consumeitem_name=consumeitem_name.Substring(0,6);
                }
                items.Add(new PrintItem(consumeitem_name,30,false,textFont));        
                items.Add(new PrintItem(detailrow.getCellText("quantity"),114,false,textFont));        
                string sub_sum=detailrow.getCellText("sub_sum");
                string ispresent_flag=detailrow.getCellText("ispresent_flag");
                // Gift amounts get (送) appended; the amount text itself is unchanged.
                if ((ispresent_flag!=null)&&ispresent_flag.Equals("Y")){
                    sub_sum+="(送)";
                }
                items.Add(new PrintItem(sub_sum,162,false,textFont));         
            }
            items.Add(new PrintItem("--------------------------------------",0,true,textFont));                    
            
            // The discount row is skipped when input_discount is null or trims to exactly "100%".
            if((input_discount!=null)&&(input_discount.Trim().Equals("100%")!=true)){
                items.Add(new PrintItem("折 扣：",0,true,yearFont));
                items.Add(new PrintItem(input_discount,180,false,yearFont));        
            }
            // The service charge row shows the rate at x 80 and the fee at x 140. The grand total
            // below aligns with the fee at x 140.
            items.Add(new PrintItem("服务费：",0,true,yearFont));
            items.Add(new PrintItem(service_rate,80,false,yearFont));        
            items.Add(new PrintItem(servicefee_sum,140,false,yearFont));        
            items.Add(new PrintItem("总 计：",0,true,yearFont));        
            items.Add(new PrintItem(balance_sum,140,false,yearFont));        
            items.Add(new PrintItem("",0,true,textFont));                    

            // Address and phone print unconditionally, so an empty value leaves just the label.
            items.Add(new PrintItem("地址："+address,0,true,textFont));
            items.Add(new PrintItem("电话："+telphone,0,true,textFont));
            items.Add(new PrintItem("",0,true,textFont));            
            items.Add(new PrintItem("欢迎光临 谢谢惠顾！",52,true,yearFont));
            return items;
        }
        
        /// <summary>
        /// Nothing is added after the body.
        /// </summary>
        public override ArrayList getPostItemList(){
            return new ArrayList();
        }

        /// <summary>
        /// Matches the y of the last header separator, so the body starts where the header ends.
        /// </summary>
        public override int getBodyY(){
            return 126;
        }

        /// <summary>
        /// Fixed layout values: 500 lines per page, top margin 5, left margin 2, row gap 2 and
        /// column gap 1.
        /// </summary>
        public override int getPageLineCount(){
            return 500;
        }

        public override float getTopMargin(){
            return 5;
        }
        
        public override float getLeftMargin(){
            return 2;
        }
        
        public override float getRowInterval(){
            return 2;
        }

        public override float getColInterval(){
            return 1;
        }
        
    }
}
