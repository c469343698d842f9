// Board entry conditions (Admin_BBS setting 8): writes the fields BBS.PowerSet and CheckYN read:
// mode m (0-4), ticked condition numbers f, and per condition fDy_N (1 = at least) and fValue_N.
function QuaroLinPower(form,f,m,title){
	var n=',文章,被回贴数,发贴数,精华数,魅力值,捐赠值,等级,在线时间,消费累计,信用值,积分,虚拟币,体力,威望,白名单,黑名单,男,女,认证会员,预备会员,经验,注册时间,好友,组织'.split(','),i;
	var h='<div id=Div_'+f+' style=display:none>'+title+': <select name='+m+'><option value=0>不限制<option value=1>满足以下所有条件<option value=2>满足以下任意条件<option value=3>其中之一不在其列<option value=4>没有其中全部条件</select><br>';
	for(i=1;i<n.length;i++)h+='<input type=checkbox name='+f+' value='+i+'>'+n[i]+' <select name='+f+'Dy_'+i+'><option value=1>&gt;=<option value=2>&lt;=</select> <input name='+f+'Value_'+i+' size=30><br>';
	document.write(h+'</div>');
}
