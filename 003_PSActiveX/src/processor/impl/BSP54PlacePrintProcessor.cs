/*
 * Builds a narrow settled-bill receipt from the inherited content's chamber, balancesheet,
 * sheetdetail and paysheet rows as one ordered PrintItem list. The list holds a venue header, bill
 * numbers and times, optional coupon and member lines, a table of the bill's items, totals,
 * payment lines and a contact footer. Only getPrintItemList produces items; the pre and post lists
 * are empty, and the other overrides give fixed margins and spacing. Item names print in full, and
 * a name longer than five characters moves the quantity and unit onto the next row.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using cn.norvenex.ps.xml;
namespace cn.norvenex.ps.processor.impl{
    public class BSP54PlacePrintProcessor:PrintProcessAdapter{

        /// <summary>
        /// The fonts differ only in point size: 16 for the venue name, 12 for emphasised rows such
        /// as place, guests, total and greeting, and 9 for ordinary text.
        /// </summary>
        private Font chamberFont=new Font("黑体",16,FontStyle.Regular,GraphicsUnit.Point,134);
        private Font yearFont=new Font("黑体",12,FontStyle.Regular,GraphicsUnit.Point,134);
        private Font textFont=new Font("黑体",9,FontStyle.Regular,GraphicsUnit.Point,134);

        public BSP54PlacePrintProcessor(){
        }

        public override string getIdentifier(){
            return "P54";
        }

        /// <summary>
        /// There is no header block; every item comes from getPrintItemList.
        /// </summary>
        public override ArrayList getPreItemList(){
            return new ArrayList();
        }
        
        /// <summary>
        /// The order of Add calls is the printed order. Values read early into locals are printed
        /// later, after row has moved to another scope.
        /// </summary>
        public override ArrayList getPrintItemList(){
            string input_discount="";
            string balance_sum="";
            string servicefee_sum="";
            string discount_sum="";
            string cal_sum="";
            string zero="";
            string free_sum="";
            string freeemp_name="";
            
            ArrayList items=new ArrayList();
            //会所名称
            Row row=(Row)content.getRowsByScope("chamber")[0];
            string chamberName=row.getCellText("chamberName");
            int chamberNameLength=chamberName.Length;
            // The centring width is capped at 8 characters: x=(8-len)*100/8 with integer division.
            // A 3-character name gives 5*100/8=62, and 8 or more characters give 0. The text
            // itself is not cut.
            if(chamberNameLength>8){
                chamberNameLength=8;
            }
            int chamberNameX=(8-chamberNameLength)*100/8;
            items.Add(new PrintItem(chamberName,chamberNameX,true,chamberFont));
            //第二行
            string chamber_line2=row.getCellText("chamber_line2");
            // An optional second line, skipped when null or empty. Its x is (11-len)*9, so 4
            // characters give 63.
            if((chamber_line2!=null)&&(chamber_line2.Length>0)){
                int  line2Length=chamber_line2.Length;
                if(line2Length>11){
                    line2Length=11;
                }
                int line2X=(11-line2Length)*9;
                items.Add(new PrintItem(chamber_line2,line2X,true,yearFont));
            }
            items.Add(new PrintItem("-----------------------------------",0,true,textFont));
            
            // Read from the chamber row before row is reassigned below; these values are printed
            // only in the footer.
            string address=row.getCellText("address");
            string telphone=row.getCellText("telphone");    

            //结算单信息
            row=(Row)content.getRowsByScope("balancesheet")[0];
            string balancesheet_id=row.Id;
            items.Add(new PrintItem("消费单："+row.getCellText("consumesheet_no"),0,true,textFont));
            items.Add(new PrintItem("结算单："+balancesheet_id,0,true,textFont));
            string consume_time=row.getCellText("consume_time");
            // A time over 10 characters keeps everything from its sixth character on, so 16
            // characters become 11. Shorter values are kept, and a null prints as nothing after
            // its label.
            if(consume_time!=null&&consume_time.Length>10){
                consume_time=consume_time.Substring(5);                
            }
            string balance_time=row.getCellText("balance_time");
            if(balance_time!=null&&balance_time.Length>10){
                balance_time=balance_time.Substring(5);                
            }
            items.Add(new PrintItem("开单人："+row.getCellText("newemp_name"),0,true,textFont));
            // Placed at x 88, sharing the opener's row.
            items.Add(new PrintItem("时间："+consume_time,88,false,textFont));        

            //优惠券信息
            string promotionticket_name=row.getCellText("promotionticket_name");
            // Printed only when the bill carries a coupon name.
            if((promotionticket_name!=null)&&(promotionticket_name.Length>0)){
                items.Add(new PrintItem("优 惠 券："+promotionticket_name+" "+row.getCellText("promotionticket_quantity")+"张",0,true,textFont));
                items.Add(new PrintItem("券 编 号："+row.getCellText("promotionticket_no"),0,true,textFont));
            }    
            
            //会员应有的积分
            string member_no=row.getCellText("member_no");
            // Printed only for a non-empty member_no; acc_sum and bonus_num are joined by a space.
            if((member_no!=null)&&(member_no.Length>0)){
                items.Add(new PrintItem("会  员："+member_no,0,true,textFont));        
                items.Add(new PrintItem(row.getCellText("acc_sum")+" "+row.getCellText("bonus_num"),0,true,textFont));
            }  
            // These are captured from the balancesheet row for the totals section after the table.
            input_discount=row.getCellText("discount");
            discount_sum=row.getCellText("discount_sum");
            zero=row.getCellText("zero");
            servicefee_sum=row.getCellText("servicefee_sum");
            balance_sum=row.getCellText("balance_sum");
            cal_sum=row.getCellText("cal_sum");
            free_sum=row.getCellText("free_sum");
            freeemp_name=row.getCellText("freeemp_name");
            items.Add(new PrintItem("-------------------------------------",0,true,textFont));        
            string placeNo=row.getCellText("place_no");
            // place_no must be present because Length is read without a null check. It is cut to
            // at most 10 characters.
            if(placeNo.Length>10){
                placeNo=placeNo.Substring(0,10);
            }
            items.Add(new PrintItem("房台："+placeNo,0,true,yearFont));
            items.Add(new PrintItem("客数："+row.getCellText("person_num")+"位",100,false,yearFont));
            items.Add(new PrintItem("序号",0,true,textFont));
            items.Add(new PrintItem("菜品",40,false,textFont));
            items.Add(new PrintItem("数量",98,false,textFont));
            items.Add(new PrintItem("应收金额",130,false,textFont));        
            // Suite items show * and leave index untouched, so numbering counts only ordinary
            // items. Post-increment makes the first number 1, and a discounted item shows as, for
            // example, 3#.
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
                // For names over 5 characters, the quantity item is passed true, so it starts a
                // new row at x 78 under the name. Shorter names keep quantity on the same row.
                // Either way the name is not truncated.
                if(consumeitem_name.Length>5){
                    items.Add(new PrintItem(consumeitem_name,30,false,textFont));                        
                    items.Add(new PrintItem(detailrow.getCellText("quantity")+"/"+detailrow.getCellText("unit_name"),78,true,textFont));        
                }else{
                    items.Add(new PrintItem(consumeitem_name,30,false,textFont));        
                    items.Add(new PrintItem(detailrow.getCellText("quantity")+"/"+detailrow.getCellText("unit_name"),78,false,textFont));        
                }
                // sub_sum and the (送) mark then follow the quantity item, so they land on
                // whichever row the quantity took.
                string sub_sum=detailrow.getCellText("sub_sum");
                string ispresent_flag=detailrow.getCellText("ispresent_flag");
                // A gift item's amount is printed as given, with (送) after it.
                if ((ispresent_flag!=null)&&ispresent_flag.Equals("Y")){
                    sub_sum+="(送)";
                }
                items.Add(new PrintItem(sub_sum,120,false,textFont));         
                // For timed items, the during text gets its own row at x 10. Equals on the literal
                // handles a null flag.
                if("Y".Equals(detailrow.getCellText("isautotime_flag"))){
                    items.Add(new PrintItem(detailrow.getCellText("during"),10,true,textFont));           
                }
            }
            // Blank items separate sections.
            items.Add(new PrintItem("",0,true,textFont)); 
            items.Add(new PrintItem("结算人："+row.getCellText("balemp_name"),0,true,textFont));
            items.Add(new PrintItem("时间："+balance_time,88,false,textFont));                    
            // cal_sum at x 28 and input_discount at x 134 share a row with their labels.
            items.Add(new PrintItem("共消费：",0,true,textFont));   
            items.Add(new PrintItem(cal_sum,28,false,textFont));        
            items.Add(new PrintItem("折扣：",88,false,textFont));        
            items.Add(new PrintItem(input_discount,134,false,textFont));        
            // The waiver rows print unless free_sum trims to exactly "0.00". Any other spelling of
            // zero still prints them, and a null free_sum would fail at Trim. The waiver name
            // opens the row, and the label and amount follow at x 88 and 110.
            if(free_sum.Trim().Equals("0.00")!=true){
                items.Add(new PrintItem("减免人："+freeemp_name,0,true,textFont));           
            }            
            if(free_sum.Trim().Equals("0.00")!=true){
                items.Add(new PrintItem("减免：",88,false,textFont));                     
                items.Add(new PrintItem(free_sum,110,false,textFont));                     
            }
            items.Add(new PrintItem("服务费：",0,true,textFont));
            items.Add(new PrintItem(servicefee_sum,28,false,textFont));        
            items.Add(new PrintItem("合计：",88,false,textFont));        
            // The grand total uses the larger font, set at x 110 after its label.
            items.Add(new PrintItem(balance_sum,110,false,yearFont));        
            items.Add(new PrintItem("",0,true,textFont));            
            ArrayList paysheetlist=content.getRowsByScope("paysheet");        
            // Each payment row holds the method, cut to 4 characters with null treated as empty,
            // then the paid amount at x 50 and the change at x 120.
            foreach(Row  paysheetrow in paysheetlist){
                string paymethod=paysheetrow.getCellText("paymethod");
                if(paymethod==null){
                    paymethod="";
                }
                if(paymethod.Length>4){
                    paymethod=paymethod.Substring(0,4);
                }
                items.Add(new PrintItem(paymethod,0,true,textFont));
                items.Add(new PrintItem("收："+paysheetrow.getCellText("pay_sum"),50,false,textFont));
                items.Add(new PrintItem("找："+paysheetrow.getCellText("charge_sum"),120,false,textFont));        
            }
            items.Add(new PrintItem("",0,true,textFont));                    

            // An address longer than 12 characters continues on a second row at x 38. For example,
            // 15 characters print as 12 then 3.
            if((address!=null)&&(address.Length>0)){
                if(address.Length>12){
                    items.Add(new PrintItem("地址："+address.Substring(0,12),0,true,textFont));
                    items.Add(new PrintItem(address.Substring(12),38,true,textFont));                    
                }else{
                    items.Add(new PrintItem("地址："+address,0,true,textFont));                    
                }
            }
            if((telphone!=null)&&(telphone.Length>0)){
                items.Add(new PrintItem("电话："+telphone,0,true,textFont));
            }    
            items.Add(new PrintItem("",0,true,textFont));            
            // The greeting in the larger font closes the receipt.
            items.Add(new PrintItem("欢迎光临 谢谢惠顾！",16,true,yearFont));
            return items;
        }
        
        /// <summary>
        /// No items follow the body.
        /// </summary>
        public override ArrayList getPostItemList(){
            return new ArrayList();
        }

        /// <summary>
        /// The body begins at y 0, as no header items exist.
        /// </summary>
        public override int getBodyY(){
            return 0;
        }

        /// <summary>
        /// Fixed layout values for the caller: 56 lines per page, top margin 5, left margin 2, row
        /// gap 2 and column gap 1.
        /// </summary>
        public override int getPageLineCount(){
            return 56;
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
